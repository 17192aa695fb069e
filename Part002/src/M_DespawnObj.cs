/*
 * Hides its object once time seconds have passed since it was enabled. Despawn attaches one to an
 * object at runtime.
 */
using UnityEngine;

public class M_DespawnObj : MonoBehaviour {
	public float time;
	public bool dontDestroyThis;
	private float counter;
	void OnEnable () {
		counter = Time.time;
	}
	void Update () {
		// A time of zero disables the timer; Destroy(this) removes only this component.
		if (Time.time - counter > time && time != 0) {
			gameObject.SetActive (false);
			if (!dontDestroyThis) {
				Destroy (this);
			}
		}
	}
	public static void Despawn(GameObject obj, float time){
		M_DespawnObj despawner = obj.AddComponent(typeof(M_DespawnObj)) as M_DespawnObj;
		despawner.time = time;
	}
}
