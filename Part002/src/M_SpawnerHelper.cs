/*
 * Supplies one invisible helper object that survives scene loads and empties both S_ObjectSpawner
 * pool dictionaries whenever a level loads.
 */
using UnityEngine;

public class M_SpawnerHelper : MonoBehaviour {
	private static M_SpawnerHelper helperComp;
	public static M_SpawnerHelper GetHelperComp(){
		if (helperComp == null) {
			GameObject obj = GameObject.Find ("M_SpawnerHelper");
			if (obj == null) {
				obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				obj.renderer.enabled = false;
				obj.name = "M_SpawnerHelper";
				helperComp = obj.AddComponent<M_SpawnerHelper>();
				DontDestroyOnLoad(obj);
			} else {
				helperComp = obj.GetComponent<M_SpawnerHelper>();
			}
		}
		return helperComp;
	}
	/// <summary>
	/// The load destroys the pooled copies, so clearing makes the next spawn build fresh pools.
	/// </summary>
	void OnLevelWasLoaded(int level){
		S_ObjectSpawner<Transform, M_GenericBullet>.ClearOutDictionary();
		S_ObjectSpawner<Transform>.ClearOutDictionary();
	}
}
