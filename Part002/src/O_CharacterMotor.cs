/*
 * The character motor: each Update moves its CharacterController by the input direction at up to
 * movement.maxForwardSpeed, with gravity, landing and a jump while grounded. On a ladder it climbs
 * or descends by the camera pitch instead of falling; in water it swims along the camera's facing.
 */
using UnityEngine;
using System;

[Serializable]
public class O_CharacterMotor {
	
	/// <summary>
	/// World-space move input, set by the agent; its length (up to 1) scales the speed.
	/// </summary>
	[HideInInspector]
	public Vector3 inputMoveDirection = Vector3.zero;
	/// <summary>
	/// The same input in the body's local axes; z is forward.
	/// </summary>
	[HideInInspector]
	public Vector3 actualInputMoveDirection = Vector3.zero;
	[HideInInspector]
	public bool inputJump = false;
	
	public M_CharacterMotor.CharacterMotorMovement movement = new M_CharacterMotor.CharacterMotorMovement();
	public M_CharacterMotor.CharacterMotorJumping jumping = new M_CharacterMotor.CharacterMotorJumping();
	public M_CharacterMotor.LadderControls ladder = new M_CharacterMotor.LadderControls();
	public M_CharacterMotor.WaterControls waterControls = new M_CharacterMotor.WaterControls();
	
	[HideInInspector]
	public Transform tr;
	[HideInInspector]
	public CharacterController controller;
	
	private float verticalSpeed;
	
	public void Update () {
		Vector3 velocity = inputMoveDirection * movement.maxForwardSpeed;
		// Every agent sets inputMoveDirection; brought back into the body's axes, z is forward.
		Vector3 local = Quaternion.Inverse(tr.rotation) * inputMoveDirection;
		
		if(waterControls.inWater){
			// Swims where the camera looks, strafes along the body's right, and does not sink.
			velocity = (waterControls.CamTrans.forward * local.z + tr.right * local.x) * waterControls.swimSpeed;
			verticalSpeed = 0;
		} else if(ladder.onLadder){
			// CamRot is the negated pitch: zero or below (looking level or up) climbs, above descends.
			verticalSpeed = (ladder.CamRot > 0 ? -1 : 1) * ladder.climbSpeed * local.z;
			velocity.y = verticalSpeed;
		} else {
			if(controller.isGrounded){
				verticalSpeed = inputJump ? Mathf.Sqrt(2 * jumping.baseHeight * movement.gravity) : 0;
			}//if
			verticalSpeed = Mathf.Max(verticalSpeed - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);
			velocity.y = verticalSpeed;
		}//if
		
		// GetOnLadder, called from the controller hits during Move, sets touched again.
		ladder.touched = false;
		controller.Move(velocity * Time.deltaTime);
		if(ladder.onLadder && !ladder.touched && velocity != Vector3.zero){
			ladder.onLadder = false;
		}//if
	}//Update
	
	public void FixedUpdate () {
	}//FixedUpdate
	
	/// <summary>
	/// Ladder hits reach the motor through ladder.GetOnLadder, which the agents call.
	/// </summary>
	public void OnControllerColliderHit (ControllerColliderHit hit) {
	}//OnControllerColliderHit
	
}//O_CharacterMotor
