using UnityEngine;

public class M_FloatingVehicleMotor : MonoBehaviour {

	/// <summary>
	/// NonSerialized, so input set at runtime is never saved or shown in the inspector.
	/// </summary>
	[System.NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
