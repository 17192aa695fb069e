/*
 * Shared match state, one instance from getInstance(): the kill counts that Sniper1 raises and
 * GameManager shows, and the match clock that GameManager advances while startTimer is set.
 * Reset zeroes the counts and the clock and starts the clock.
 */
public class DataManager {

	private static DataManager instance = new DataManager();

	public int enemiesKilled;
	public int friendliesKilled;

	public bool startTimer;
	public float gameTimer;
	public float vis_DecGameTimer;
	public int vis_NumGameTimer;

	public static DataManager getInstance()
	{
		return instance;
	}

	public void Reset()
	{
		enemiesKilled = 0;
		friendliesKilled = 0;
		gameTimer = 0f;
		vis_DecGameTimer = 0f;
		vis_NumGameTimer = 0;
		startTimer = true;
	}
}
