/*
 * Escape toggles pause. Pausing stops time and unlocks the cursor; resuming sets the time scale
 * back to 1. GameManager reads pause and locks the cursor only while playing.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public bool pause = false;

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			pause = !pause;

			if(pause)
			{
				Time.timeScale = 0f;
				Screen.lockCursor = false;
			}
			else
				Time.timeScale = 1f;
		}
	}
}
