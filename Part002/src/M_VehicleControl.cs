using UnityEngine;

public class M_VehicleControl : MonoBehaviour {
	
	
	private O_GeneralInfo root;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
