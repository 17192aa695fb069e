using UnityEngine;

public class M_GenericMuzzle : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
