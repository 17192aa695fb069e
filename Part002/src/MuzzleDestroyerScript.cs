/*
 * Removes its own game object 0.02 seconds after it starts.
 */
using UnityEngine;

public class MuzzleDestroyerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Object.Destroy(gameObject, 0.02f);
	}
	
}
