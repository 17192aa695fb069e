/*
 * Wheeled vehicle motor that, on each physics step, applies motorTorque to the front wheels, or to
 * the front and back wheels when driveAxle is FourWheel. It also spins each wheel mesh to match
 * its collider. The steering, brake and move inputs are only stored in this class.
 */
using UnityEngine;

public class M_VehicleMotor : MonoBehaviour {

	private float inputRotation = 0.0f;

	[System.NonSerialized]
	public bool inputBrake = false;
	
	[System.NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;
	
	public VehicleControls vehicleControls = new VehicleControls();
	
	[System.Serializable]
	public class VehicleControls{
		public float motorTorque = 1.0f;
		public float brakeTorque = 1000.0f;
		public Vector2 minMaxSteerAngle = new Vector2(-20, 20);
    	public DriveAxle driveAxle = DriveAxle.TwoWheel;
		public enum DriveAxle{FourWheel, TwoWheel}
	}
	
	public Wheel[] frontWheels;
	public Wheel[] backWheels;
	
	[System.Serializable]
	public class Wheel{
		public WheelCollider wheel;
		public Transform trans;
	}
	
	/// <summary>
	/// The setter clamps steering input to -1..1, so setting 1.5 stores 1 and setting -3 stores -1.
	/// </summary>
	public float InputRotation{
		/* Make the value stay between -1 and 1 */
		get{ return inputRotation;}
		set{ inputRotation = Mathf.Clamp(value, -1, 1);}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate(){
		if(vehicleControls.driveAxle == VehicleControls.DriveAxle.FourWheel){
			ApplyMotorTorque(frontWheels);
			ApplyMotorTorque(backWheels);
		}else{
			ApplyMotorTorque(frontWheels);
		}
	}
	
	void ApplyMotorTorque(Wheel[] wheels){
		foreach(Wheel wheel in wheels){
			// Torque is set again on every step. The Rotate below divides rpm by 60 to get
			// revolutions per second and multiplies by 360 for degrees; at 120 rpm and a 0.02 s
			// step the mesh turns 14.4 degrees.
			wheel.wheel.motorTorque = vehicleControls.motorTorque;
			// The wheel mesh turns by the collider's rpm over the step.
			wheel.trans.Rotate(wheel.wheel.rpm / 60 * 360 * Time.deltaTime,0,0);
		}
	}

}
