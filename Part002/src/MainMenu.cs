/*
 * Draws the main menu and controls screens with immediate-mode GUI, switching between them through
 * two flags. Buttons have empty labels, so the skin's styles supply their look, and all rectangles
 * use fixed 1920 by 1080 pixel coordinates.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GUISkin mySkin;

	bool controlsScreen;
	bool mainMenuScreen = true;

	private void OnGUI()
	{
		GUI.skin = mySkin;

		if (mainMenuScreen) {
		
			GUI.Box (new Rect (0, 0, 1920, 1080), "", "MainMenu");

			if (GUI.Button (new Rect (170, 270, 330, 80), ""))
			{
				Application.LoadLevel("Game");
			}
			
			if (GUI.Button (new Rect (170, 445, 330, 80), ""))
			{
				// Both blocks run in the same OnGUI pass, so the controls screen draws in the very
				// frame this button is pressed.
				mainMenuScreen = false;
				controlsScreen = true;
			}
			
			if (GUI.Button (new Rect (170, 620, 330, 80), ""))
			{
				Application.Quit();
			}
		}
		
		if (controlsScreen) {
				
			GUI.Box (new Rect (0, 0, 1920, 1080), "", "Controls");
			
			if (GUI.Button (new Rect (1600, 970, 330, 80), ""))
			{
				mainMenuScreen = true;
				controlsScreen = false;
			}
		}
	}
}
