/*
 * Holds an inspector list of prefab transforms, each flagged for keeping across level loads. It
 * also holds pool entry types that pair an object with its components.
 */
using UnityEngine;
using System.Collections.Generic;
public class M_ObjectSpawner : MonoBehaviour {

	public List<SpawnedObjectInfo> 	objectsToSpawn;
	
	static private Dictionary<string, ObjectPool> spawnedObjs;
	
	void Start () {
	}

	[System.Serializable]
	public class SpawnedObjectInfo {
		public Transform 	trans;
		public bool			dontDestroyOnLoad;
	}
	public class ObjectPool {
		private List<Pool>  pool;
		private int 		indexCounter;

		public T GetNext<T>() where T : Component{
			return null;
		}
		public class Pool {
			public GameObject   obj;
			public Component[]  comps;
		}
	}
}
