/*
 * Replays DummyDown every frame once Sniper1 marks this enemy as shot.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public bool isShot = false;
		
	// Update is called once per frame
	void Update () {
		if(isShot)
		{
			gameObject.animation.Play("DummyDown");
			
			Debug.Log ("RECE");
		}
	}
}
