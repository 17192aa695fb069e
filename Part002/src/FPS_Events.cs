/*
 * Static event hub: callers invoke a raiser method, and the raiser forwards its argument to
 * whatever handlers are subscribed to the matching event. Each raiser first checks that at least
 * one handler exists, then invokes inside a try whose catch discards any exception, so a throwing
 * handler never reaches the caller. The two movement raisers also raise the matching speed event,
 * passing the vector's length. Because all members are static, every subscriber in the scene
 * shares the same events.
 */
using UnityEngine;
using System;

public class FPS_Events : FPS_Root {
	
	public static event Action<Vector3> OnInputMovementVector;
	public static event Action<Vector3> OnInputRotationVector;
	public static event Action<Vector3> OnAgentMovementVector;
	public static event Action<Vector3> OnAgentRotationVector;
	public static event Action<O_CharacterMotor> OnChangeCharacterMotor;
	public static event Action OnWeaponFire;
	public static event Action<int> OnChangePlayerHealth;
	public static event Action<float> OnInputSpeed;
	public static event Action<float> OnAgentSpeed;
	
	public static void InputMovementVector (Vector3 input) {
		if(OnInputMovementVector != null){
			try{
				OnInputMovementVector(input);
				// This is reached only when OnInputMovementVector has at least one subscriber and
				// none of them throws, because the try stops at the first exception.
				// O_AnimationObj listens to the speed event that follows.
				InputSpeed(input);
			}catch{
			}
		}
	}//InputMovementVector
	
	public static void InputRotationVector (Vector3 input) {
		if(OnInputRotationVector != null){
			try{
				OnInputRotationVector(input);
			}catch{
				
			}
		}
	}//InputRotationVector
	
	public static void AgentMovementVector (Vector3 movement) {
		if(OnAgentMovementVector != null){
			try{
				OnAgentMovementVector(movement);
				// As with input movement, agent speed is raised only after every movement handler
				// has returned without an exception.
				AgentSpeed(movement);
			}catch{
				
			}
		}
	}//AgentMovementVector
	
	public static void AgentRotationVector (Vector3 rotation) {
		if(OnAgentRotationVector != null){
			try{
				OnAgentRotationVector(rotation);
			}catch{
				
			}
		}
	}//AgentRotationVector
	
	public static void ChangeCharacterMotor (O_CharacterMotor motor) {
		if(OnChangeCharacterMotor != null){
			try{
				OnChangeCharacterMotor(motor);
			}catch{
				
			}
		}
	}//ChangeCharacterMotor
	
	public static void WeaponFire () {
		if(OnWeaponFire != null){
			try{
				OnWeaponFire();
			}catch{
			}
		}//if
	}//WeaponFire
	
	public static void ChangePlayerHealth (int change) {
		if(OnChangePlayerHealth != null){
			try{
				OnChangePlayerHealth(change);
			}catch{
				
			}
		}
	}//ChangePlayerHealth
	
	public static void InputSpeed (Vector3 movement) {
		if(OnInputSpeed != null){
			try{
				// The speed is the raw vector length, so it can exceed 1. For example, (3, 0, 4)
				// is sent as 5.
				OnInputSpeed(movement.magnitude);
			}catch{
				
			}
		}
	}//InputSpeed
	
	public static void AgentSpeed (Vector3 movement) {
		if(OnAgentSpeed != null){
			try{
				OnAgentSpeed(movement.magnitude);
			}catch{
				
			}
		}
	}//AgentSpeed
	
}//FPS_Events
