/*
 * Hides and unparents its object once its AudioSource stops playing, so a pool can reuse it.
 */
using UnityEngine;

public class M_SoundDespawn : MonoBehaviour {

	private AudioSource aud;
	private GameObject obj;
	private Transform trans;
	// Use this for initialization
	void Awake () {
		aud = audio;
		obj = gameObject;
		trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (!aud.isPlaying) {
			// Detached so it no longer follows a former parent.
			trans.parent = null;
			obj.SetActive(false);
		}
	}
	void OnDisable(){
		try {
		}catch {
			
		}
	}
}
