/*
 * Instance pool of prefab copies that hands out the first inactive copy and grows by one when all
 * are busy. Three parallel lists hold each copy's Transform, GameObject and S component at the
 * same index. counter marks the copy last handed out or added, and the three getters read that
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class O_ObjectSpawner<S> where S : Component{
	List<Transform> list = new List<Transform>();
	List<GameObject> gList = new List<GameObject>();
	List<S> altList = new List<S>();
	private int counter;
	private Transform prefab;
	public O_ObjectSpawner(Transform obj, int howMany){
		// With a null prefab nothing is built and prefab stays null.
		if (obj == null) {
			return;
		}
		prefab = obj;
		for (int i = 0; i < howMany; i++) {
			AddToList ();
		}
		counter = 0;
	}
	/// <summary>
	/// A reused copy is activated here, but a newly added copy keeps the prefab's active state.
	/// </summary>
	public Transform GetNext(){
		for (int i = 0; i < list.Count; i++) {
			if (!gList[i].activeSelf) {
				gList[i].SetActive(true);
				counter = i;
				return list[i];
			}
		}
		return AddToList ();
	}
	public S GetComponent(){
		return altList [counter];
	}
	public GameObject GetGameObject(){
		return gList [counter];
	}
	public Transform GetTransform (){
		return list [counter];
	}
	private Transform AddToList(){
		list.Add(Object.Instantiate(prefab) as Transform);
		gList.Add(list[list.Count-1].gameObject);
		altList.Add(list[list.Count-1].GetComponent<S>());
		counter = list.Count-1;
		return list [list.Count - 1];
	}
	public void FillPrefab(Transform prefab){
		this.prefab = prefab;
	}
	public void Despawn(float secs){
	}
	private void Despawn(Transform tranT){
		tranT.gameObject.SetActive (false);
	}
	public static class SuperDespawner{
		static void Update(){
			Debug.Log("update static");
		}
	}
}
