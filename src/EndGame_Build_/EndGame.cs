/*
 * Draws the slide texture at a fixed 840 by 660 size, centred on screen, and quits the application
 * on F1, F2 or E.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
	public Texture2D slide;
	void Start()
	{
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.F1))
		{
			Application.Quit();
		}
		if (Input.GetKeyDown(KeyCode.F2))
		{
			Application.Quit();
		}
		if (Input.GetKeyDown (KeyCode.E))
		{
			Application.Quit();
		}
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect((Screen.width-840)/2,(Screen.height-660)/2, 840f, 660f), slide);
	}
}
