// The host's part in place of Unity: builds the levels and runs a frame an input line.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Load empties the scene and rebuilds it. Level 1 is only the end slide, and any other number
	/// builds the cathedral. Start is sent to every object only after the whole level exists, so
	/// Start code can find objects created later in this method.
	/// </summary>
	public static void Load(int level)
	{
		GameObject.scene.Clear();
		if (level == 1) new GameObject("EndGame").AddComponent<EndGame>().slide = new Texture2D { name = "slide" };
		else
		{
			new GameObject("AudioTransl").AddComponent<AudioSource>();
			var player = new GameObject("Player");
			player.AddComponent<CharacterController>();
			var p = player.AddComponent<Player>();
			p.soundStep = new AudioClip { name = "soundStep" };
			p.soundKey = new AudioClip { name = "soundKey" };
			p.sotgun1 = new Texture2D { name = "sotgun1" };
			p.sotgun2 = new Texture2D { name = "sotgun2" };
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			// The camera follows the player through parenting. It sits one unit above the player's
			// feet.
			camera.transform.parent = player.transform;
			camera.transform.localPosition = new Vector3(0, 1, 0);
			// Thirteen records and one exit door are spaced π/7 apart on a circle of radius 0.8 at
			// camera height. For example, i=0 sits at (0, 1, 0.8), straight ahead, and i=13 comes
			// just before it.
			for (int i = 0; i < 14; i++)
			{
				var record = new GameObject(i < 13 ? "HoloRecord" + (i + 1) : "ExitDoor") { tag = i < 13 ? "TypItem" : "ExitDoor" };
				record.AddComponent<Collider>();
				record.transform.localPosition = new Vector3(0.8f * MathF.Sin(i * MathF.PI / 7), 1, 0.8f * MathF.Cos(i * MathF.PI / 7));
			}
		}
		// A copy of the scene is iterated, so objects that Start creates or destroys don't break
		// the loop.
		foreach (var g in GameObject.scene.ToArray()) g.SendMessage("Start");
	}

	/// <summary>
	/// A line such as "Vertical=1,Jump" sets axis Vertical to 1 and marks Jump as pressed. Both
	/// sets are cleared first, so a key counts only in the frame whose line names it.
	/// </summary>
	public static void Frame(string line)
	{
		Input.pressed.Clear();
		Input.axes.Clear();
		foreach (var item in line.Split(',', StringSplitOptions.TrimEntries))
		{
			var pair = item.Split('=');
			if (pair.Length > 1) Input.axes[pair[0]] = float.Parse(pair[1]);
			else Input.pressed.Add(item);
		}
		// Each message reaches every object before the next message is sent.
		foreach (var message in new[] { "Update", "FixedUpdate", "LateUpdate", "OnGUI" })
			foreach (var g in GameObject.scene.ToArray()) g.SendMessage(message);
		if (Camera.main is Camera c) Console.WriteLine($"View {c.transform.position} {c.transform.rotation.eulerAngles}");
		// A level load that a message requested runs only after the whole frame has finished.
		if (Application.levelToLoad is int level) { Application.levelToLoad = null; Load(level); }
	}

	public static void Main()
	{
		Load(0);
		while (!Application.quit && Console.ReadLine() is string line) Frame(line);
	}
}
