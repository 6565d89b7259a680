/*
 * These xUnit tests play the game by feeding input lines to Program.Frame and checking what the
 * stubbed engine writes to the console. Each test gets a new GameTest instance, which redirects
 * output and reloads level 0. Engine state is static, so everything that Load does not clear
 * carries over between tests.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTest
{
	System.IO.StringWriter output = new();
	public GameTest() { Console.SetOut(output); Program.Load(0); }
	Transform player => GameObject.Find("Player").transform;
	/// <summary>
	/// Clearing the buffer first makes the returned text hold only these frames' output.
	/// </summary>
	string Run(int frames, string line)
	{
		output.GetStringBuilder().Clear();
		for (int i = 0; i < frames; i++) Program.Frame(line);
		return output.ToString();
	}

	[Fact]
	public void LookAround()
	{
		Run(1, "Mouse X=10,Mouse Y=-100");
		Assert.False(Cursor.visible);
		// A Mouse X of 10 is expected to turn the player 15 degrees.
		Assert.Equal(15, player.rotation.eulerAngles.y, 0.1);
		Assert.Equal(80, Camera.main.transform.rotation.eulerAngles.x, 0.1);
	}

	[Fact]
	public void WalkAndRun()
	{
		// One hundred frames of 0.02 s are 2 seconds. Four split pieces mean three step sounds.
		Assert.Equal(4, Run(100, "Vertical=1").Split("soundStep").Length);
		Assert.Equal(1, player.position.z, 0.05);
		// By the same 1.5 ratio, a Mouse X of 60 turns the player 90 degrees, so the next walk
		// runs along x.
		Run(1, "LeftShift,Mouse X=60");
		Assert.Equal(4, Run(100, "Vertical=1").Split("soundStep").Length);
		Assert.Equal(4, player.position.x, 0.05);
	}

	[Fact]
	public void Jump()
	{
		Run(12, "Jump");
		Assert.Equal(0.3, player.position.y, 0.05);
		Run(30, "");
		Assert.Equal(0, player.position.y);
		// Jump is pressed for one direct Update call, outside of Frame, which would clear it
		// first.
		Input.pressed.Add("Jump");
		GameObject.Find("Player").SendMessage("Update");
		Run(1, "");
		Assert.True(player.position.y > 0);
	}

	[Fact]
	public void InspectRecord()
	{
		var taken = Run(1, "E");
		Assert.Contains("sotgun2 ", taken);
		Assert.Contains("(E) Изучить голозапись", taken);
		Assert.Contains("PlayOneShot soundKey", taken);
		Assert.Contains("Label 1/13 ", taken);
		Assert.Contains("sotgun1 ", Run(1, ""));
	}

	[Fact]
	public void LeaveCathedral()
	{
		// A Mouse X of 17.142857 times 1.5 gives 25.714 degrees, which is π/7, the step between
		// records. So each frame faces the next item on the circle.
		Run(12, "E,Mouse X=17.142857");
		Run(1, "Mouse X=17.142857");
		var refused = Run(1, "E,Mouse X=-17.142857");
		Assert.Contains("нужно собрать", refused);
		Assert.DoesNotContain("LoadLevel", refused);
		Run(1, "E,Mouse X=17.142857");
		Assert.Contains("(E) Покинуть Собор.", Run(1, "E"));
		Assert.NotNull(GameObject.Find("EndGame"));
	}

	[Fact]
	public void RestartAndQuit()
	{
		Run(1, "E,F1");
		Assert.NotNull(GameObject.Find("HoloRecord1"));
		Assert.DoesNotContain("/13", Run(1, ""));
		Assert.Contains("Quit", Run(1, "F2"));
	}

	[Fact]
	public void EndSlide()
	{
		Program.Load(1);
		Assert.Contains("slide Rect { x = 92, y = 54, width = 840, height = 660 }", Run(1, ""));
		foreach (var key in new[] { "F1", "F2", "E" }) Assert.Contains("Quit", Run(1, key));
	}
}
