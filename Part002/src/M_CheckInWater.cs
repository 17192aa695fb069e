/*
 * Tracks whether this object is inside a trigger named "Water" and, each frame, tells the current
 * character motor's water controls to get in or out of water. The motor arrives through
 * FPS_Events.OnChangeCharacterMotor while this component is enabled, and it receives camObj as its
 * camera transform.
 */
using UnityEngine;

public class M_CheckInWater : MonoBehaviour {

	public Transform camObj;
	
	private O_CharacterMotor motor;
	private bool isInWater;
	
	void Update(){
		if(motor != null){
			try{
				if(isInWater){
					motor.waterControls.GetInWater();
				}else{
					motor.waterControls.GetOutOfWater();
				}
			}catch{
			}
		}
	}
	
	/* When you change move state events */
	void ControllerChanged(O_CharacterMotor motorObj){
		this.motor = motorObj;
		motor.waterControls.CamTrans = camObj;
	}
	
	void OnEnable(){	
		FPS_Events.OnChangeCharacterMotor += ControllerChanged;
	}
	
	void OnDisable(){
		FPS_Events.OnChangeCharacterMotor -= ControllerChanged;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name == "Water")
			isInWater = true;
	}
	void OnTriggerExit(Collider other){
		if(other.name == "Water")
			isInWater = false;
	}

}
