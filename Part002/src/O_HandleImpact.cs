/*
 * Spawns a pooled impact effect and a mark at a raycast hit. Both are picked by the M_Surface kind
 * on the struck object, and the default pair is used when nothing matches. Copies come from the
 * shared S_ObjectSpawner<Transform> pools keyed by prefab name. Marks are parented to the struck
 * transform so they move with it.
 */
using UnityEngine;

[System.Serializable]
public class O_HandleImpact {
	[System.Serializable]
	public class DefaultImpact {
		public Transform explosionObj;
		public Transform markObj;
		[HideInInspector]
		public O_ObjectSpawner<Transform> objsImpacts;
		[HideInInspector]
		public O_ObjectSpawner<Transform> objsMarks;
	}
	[System.Serializable]
	public class ImpactObject{
		public string name;
		public Transform explosionObj;
		public Transform markObj;
		[HideInInspector]
		public O_ObjectSpawner<Transform> objsImpacts;
		[HideInInspector]
		public O_ObjectSpawner<Transform> objsMarks;
		public M_Surface.Surface surfaceType;
	}
	public DefaultImpact defaultImpact;
	public ImpactObject[] impactObjs;
	
	private Transform tTrans;
	private int i;
	public void Init () {
	}
	public void Impact(RaycastHit hitInfo){
		// Points the spawned object's forward axis along the surface normal.
		Quaternion r = Quaternion.LookRotation(hitInfo.normal);
		M_Surface surfaceType = hitInfo.transform.GetComponent<M_Surface>();
		bool didSomething = false;
		if (surfaceType != null) {
			// Every entry matching the surface spawns, so two entries for the same kind both fire.
			for (i = 0; i < impactObjs.Length; i++) {
				if (impactObjs[i].surfaceType == surfaceType.surfaceProp) {
					// Exceptions are swallowed, but didSomething is still set, so a matched entry
					// never falls back to the default.
					try {
						if (impactObjs[i].explosionObj != null) {
							S_ObjectSpawner<Transform>.SpawnObject (impactObjs[i].explosionObj, hitInfo.point, r);
						}
						if (impactObjs[i].markObj != null) {
							tTrans = S_ObjectSpawner<Transform>.SpawnObject (impactObjs[i].markObj, hitInfo.point, r);
							tTrans.parent = hitInfo.transform;
						}
					} catch {

					}
					didSomething = true;
				}
			}
		}
		// Reached when the struck object has no M_Surface or no entry shares its kind.
		if (!didSomething) {
			try {
				if (defaultImpact.explosionObj != null) {
					S_ObjectSpawner<Transform>.SpawnObject (defaultImpact.explosionObj, hitInfo.point, r);
				}
				if (defaultImpact.markObj != null) {
					tTrans = S_ObjectSpawner<Transform>.SpawnObject (defaultImpact.markObj, hitInfo.point, r);
					tTrans.parent = hitInfo.transform;
				}
			} catch {
				
			}
		}
	}
}
