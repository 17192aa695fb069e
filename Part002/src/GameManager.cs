/*
 * Runs the match clock and kill display. Start clears DataManager's shared state and finds the
 * scene's PauseScript, which must exist. Each Update advances the timers while startTimer is set,
 * locks the cursor when not paused and shows the kill counts.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public PauseScript pauseScript;

	public GUISkin mySkin;
	public GUIText Terr_killed;
	public GUIText civil_killed;

	public int T_killed;
	public int C_killed;

	// Use this for initialization
	void Start () {

		DataManager.getInstance().Reset();

		pauseScript = FindObjectOfType (typeof(PauseScript)) as PauseScript;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (DataManager.getInstance().startTimer) {
			
			DataManager.getInstance().gameTimer += 1f * Time.deltaTime;
			DataManager.getInstance().vis_DecGameTimer += 1f * Time.deltaTime;
		}
		
		// At 59.99 plus a 0.02 step the value reads 60.01, so it resets to 0 and vis_NumGameTimer
		// goes up by one, dropping the 0.01 excess.
		if (DataManager.getInstance().vis_DecGameTimer >= 60f) {
			DataManager.getInstance().vis_DecGameTimer = 0f;
			DataManager.getInstance().vis_NumGameTimer++;
		}	
		
		if(!pauseScript.pause)
			Screen.lockCursor = true;
		
		getData ();
	}

	void getData()
	{
		T_killed = DataManager.getInstance().enemiesKilled;
		C_killed = DataManager.getInstance().friendliesKilled;
		
		Terr_killed.text = "" + T_killed; 
		civil_killed.text = "" + C_killed; 
	}
}
