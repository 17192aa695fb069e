/*
 * Static pools keyed by prefab name. SpawnObject reuses the first inactive copy or instantiates
 * another, places it and activates it. Callers hand a copy back by deactivating it. The two-type
 * variant also caches an S component per copy. Pools last until ClearOutDictionary runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class S_ObjectSpawner<T> where T : Component {
	/// <summary>
	/// One pool per prefab name for each T, so two prefabs sharing a name share one pool.
	/// </summary>
	static Dictionary<string, ObjectSpawner> spawnedObjs = new Dictionary<string, ObjectSpawner>();
	public static T SpawnObject(T obj){
		T o = ReturnObj(obj);
		o.gameObject.SetActive(true);
		return o;
	}
	/// <summary>
	/// Position and rotation are set before activation, so enable logic sees the new pose.
	/// </summary>
	public static T SpawnObject(T obj, Vector3 position, Quaternion rotation){
		T o = ReturnObj(obj);
		o.transform.position = position;
		o.transform.rotation = rotation;
		o.gameObject.SetActive(true);
		return o;
	}
	public static void DespawnObject(T obj){
		obj.gameObject.SetActive (false);
	}
	static T ReturnObj(T obj){
		// Both branches return Next(); a type mismatch, such as a subclass of T, only adds a log
		// line.
		if (spawnedObjs.ContainsKey(obj.name)){
			if (typeof(T) == spawnedObjs[obj.name].obj.GetType()){
				return spawnedObjs[obj.name].Next();
			}
			Debug.Log ("Wrong Type Called For; " + spawnedObjs[obj.name].obj.GetType() + " :converting now to; " + typeof(T));
			return spawnedObjs[obj.name].Next();
		}else{
			// For an unknown name, builds a one-copy pool, then recurses once and now takes the
			// known-name branch.
			MakeList (obj, 1);
			return ReturnObj(obj);
		}
	}
	/// <summary>
	/// Preloads howMany copies, at least one; an existing pool with that name is left untouched.
	/// </summary>
	public static void MakeList(T obj, int howMany){
		if (howMany <= 0) {
			howMany = 1;
		}
		if (!spawnedObjs.ContainsKey(obj.name)) {
			spawnedObjs.Add(obj.name, new ObjectSpawner(obj, howMany));
		}
	}
	/// <summary>
	/// Drops every pool of this T; copies already spawned stay in the scene untracked.
	/// </summary>
	public static void ClearOutDictionary(){
		spawnedObjs.Clear ();
	}
	public class ObjectSpawner {
		List<T> aList = new List<T>();
		public T obj;
		public ObjectSpawner(T gObj, int howMany){
			obj = gObj;
			for (int i = 0; i < howMany; i++) {
				AddToList();
			}
		}
		//this will cause a massive memory leak if the generated object list is not nillable, ie. for every time this 
		//level is loaded, the object makes a copy of the object it is spawning.
		public T Next(){
			// The first inactive copy wins. An entry whose gameObject compares null is removed,
			// and a fresh inactive copy is returned in its place.
			for (int i = 0; i < aList.Count; i++) {
				if (aList[i].gameObject == null) {
					aList.Remove(aList[i]);
					return AddToList();
				}
				if (!aList[i].gameObject.activeSelf){
					return aList[i];
				}
			}
			// Makes sure the helper exists so level loads clear pools, then grows the pool by one.
			M_SpawnerHelper.GetHelperComp();
			return AddToList();
		}
		private T AddToList(){
			// Copies start inactive and keep the prefab's exact name, without Unity's clone
			// suffix, so name lookups still match them.
			T o =(T) Object.Instantiate(obj);
			o.gameObject.SetActive(false);
			o.name = obj.name;
			aList.Add(o);
			return o;
		}
	}
}

/// <summary>
/// Same pooling, but each copy's S component is cached when it is created, so GetSavedComp needs no
/// component lookup.
/// </summary>
public class S_ObjectSpawner<T, S> where T : Component where S: Component {
	static Dictionary<string, ObjectSpawner> spawnedObjs = new Dictionary<string, ObjectSpawner>();
	public static T SpawnObject(T obj){
		T t = ReturnObj(obj);
		t.gameObject.SetActive(true);
		return t;
	}
	public static T SpawnObject(T obj, Vector3 position, Quaternion rotation){
		T t = ReturnObj(obj);
		t.transform.position = position;
		t.transform.rotation = rotation;
		t.gameObject.SetActive(true);
		return t;
	}
	public static void DespawnObject(T obj){
		obj.gameObject.SetActive (false);
	}
	/// <summary>
	/// Logs and returns null when the name has no pool.
	/// </summary>
	public static S GetSavedComp(T obj){
		if (spawnedObjs.ContainsKey (obj.name)) {
			return spawnedObjs[obj.name].GetSavedComp(obj);
		}
		Debug.Log ("No such saved object; " + obj.name);
		return null;
	}
	static T ReturnObj(T obj){
		if (spawnedObjs.ContainsKey(obj.name)){
			if (typeof(T) == spawnedObjs[obj.name].obj.GetType()){
				return spawnedObjs[obj.name].Next();
			}
			Debug.Log ("Wrong Type Called For; " + spawnedObjs[obj.name].obj.GetType() + " :converting now to; " + typeof(T));
			return spawnedObjs[obj.name].Next();
		}else{
			MakeList (obj, 1);
			return ReturnObj(obj);
		}
	}
	public static void MakeList(T obj, int howMany){
		if (howMany <= 0) {
			howMany = 1;
		}
		if (!spawnedObjs.ContainsKey(obj.name)) {
			spawnedObjs.Add(obj.name, new ObjectSpawner(obj, howMany));
		}
	}
	public static void ClearOutDictionary(){
		spawnedObjs.Clear ();
	}
	public class ObjectSpawner {
		List<T> aList = new List<T>();
		List<S> sList = new List<S>();
		public T obj;
		public ObjectSpawner(T gObj, int howMany){
			obj = gObj;
			for (int i = 0; i < howMany; i++) {
				AddToList();
			}
		}
		//this will cause a massive memory leak if the generated object list is not nillable, ie. for every time this 
		//level is loaded, the object makes a copy of the object it is spawning.
		public T Next(){
			for (int i = 0; i < aList.Count; i++) {
				if (!aList[i].gameObject.activeSelf){
					return aList[i];
				}
			}
			M_SpawnerHelper.GetHelperComp();
			return AddToList();
		}
		private T AddToList(){
			T o =(T) Object.Instantiate(obj);
			o.gameObject.SetActive(false);
			o.name = obj.name;
			aList.Add(o);
			// sList stays index-aligned with aList; an entry is null if the copy lacks S.
			sList.Add(o.GetComponent<S>());
			return o;
		}
		/// <summary>
		/// Linear search by reference; a copy from another pool with the same name returns null.
		/// </summary>
		public S GetSavedComp(T obj){
			for (int i = 0; i < aList.Count; i++) {
				if (aList[i] == obj) {
					return sList[i];
				}
			}
			Debug.Log ("No such saved comp; " + obj.name);
			return null;
		}
	}
}
