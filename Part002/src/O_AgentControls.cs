/*
 * Turns movement and look input into motion of a character. Init must run first: it stores the
 * shared info, finds the motor and camera components on info.agent, and subscribes to the agent's
 * movement, rotation and collider-hit events. Movement input is reshaped into a direction and a
 * speed, then written to the motor and passed to the current gun and the camera component.
 * Rotation input turns the body left and right and tilts camObj, with the tilt clamped between
 * minimumY and maximumY. Collider hits start ladder climbing and push non-kinematic rigidbodies
 * sideways.
 */
using UnityEngine;
using System;
[Serializable]
public class O_AgentControls{
	
	public enum ControlType {
		AutoSelect,
		Computer,
		Mobile,
	}//ControlType
	
	public ControlType controlType;
	public Transform camObj;
	[HideInInspector]
	public M_GenericCamera camComp;
	[HideInInspector]
	public M_CharacterMotor motor;
	/// <summary>
	/// minimumY and maximumY bound rotationY in degrees, because rotationY ends up in
	/// localEulerAngles.
	/// </summary>
	public float minimumY = -60F;
	public float maximumY = 60F;
	[HideInInspector]
	public float rotationY = 0F;
	[HideInInspector]
	public bool isJumping, isPlayable, isCrouching;
	
	public O_WeaponControls weaponControls = new O_WeaponControls();
	
	O_GeneralInfo info;
	public void Init (O_GeneralInfo info) {
		this.info = info;
		weaponControls.Init(info);
		motor = info.agent.GetComponent<M_CharacterMotor>();
		camComp = info.agent.GetComponentInChildren<M_GenericCamera>();
		info.agent.OnInputMovementVector += InputMovementVector;
		info.agent.OnInputRotationVector += InputRotationVector;
		info.agent.OnEventControllerColliderHit += OnControllerColliderHit;
		// On iPhone and Android the result is always Mobile, whatever was chosen. On other
		// platforms AutoSelect becomes Computer and an explicit choice is kept.
		if(controlType == ControlType.AutoSelect) {
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				controlType = ControlType.Mobile;
			} else {
				controlType = ControlType.Computer;
			}//if
		} else {
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				controlType = ControlType.Mobile;
			}//if
		}//if
	}//Init
	
	void InputMovementVector (Vector3 movement) {
		
		Vector3 inputMoveDirection = movement;
		float speed = 0;
		// The input is split into a unit direction and a length. The length is capped at 1 and
		// then squared, so the response is quadratic. For example, (0.3, 0, 0.4) has length 0.5,
		// giving speed 0.25 and a result of (0.15, 0, 0.2). An input of (3, 0, 4) gives speed 1
		// and a result of (0.6, 0, 0.8).
		if (inputMoveDirection != Vector3.zero ) {
			speed = inputMoveDirection.magnitude;
			inputMoveDirection /= speed;
			speed = Mathf.Min(1, speed);
			speed *= speed;
			inputMoveDirection *= speed;
		}
		// The motor receives the direction rotated into world space by the character's facing. The
		// actual-input field keeps the unrotated local direction.
		motor.inputMoveDirection = info.trans.rotation * inputMoveDirection;
		motor.actualInputMoveDirection = inputMoveDirection;

		if(weaponControls.currentGun != null){
			weaponControls.currentGun.InputVectorMove(inputMoveDirection);
			weaponControls.currentGun.MovementSpeed(speed);
		}//if
		
		if(camComp != null){
			camComp.InputVectorMove(inputMoveDirection);
			camComp.MovementSpeed(speed);
		}//if
	}//InputMovementVector
	
	void InputRotationVector (Vector3 rotation) {
		
		//Player rotation left and right
		info.trans.Rotate(0, rotation.x, 0);
		//Camera rotation to look up and down
		rotationY += rotation.y;
		// Pitch accumulates across calls and is clamped every time. For example, 55 plus a step of
		// 10 gives 65, which is clamped to 60.
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		
		
		// This vector swaps the axes so pitch comes first and yaw second. It carries this call's
		// raw step, not the clamped total.
		Vector3 rotationVector = new Vector3(rotation.y, rotation.x, 0);
		
		camObj.localEulerAngles = new Vector3(-rotationY, 0, 0);
		
		if(weaponControls.currentGun != null){
			weaponControls.currentGun.InputVectorRot(rotationVector);
		}//if
		
		if(camComp != null){
			camComp.InputVectorRot(rotationVector);
		}//if
		
		// The ladder receives the same negated pitch that is applied to camObj.
		motor.ladder.CamRot = -rotationY;
	}//InputRotationVector
	
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// The name must match "Ladder" exactly. This check runs before the rigidbody tests, so a
		// ladder without a rigidbody still works.
		if(hit.collider.name == "Ladder"){
			motor.ladder.GetOnLadder();
		}//if
		
		
		// Pushing is skipped when there is no rigidbody or the body is kinematic. It is also
		// skipped when the character moves downward more steeply than -0.3 in y, which stops it
		// from shoving whatever it stands on.
		Rigidbody body = hit.collider.attachedRigidbody;
        // no rigidbody
        if (body == null || body.isKinematic)
            return;

        // We dont want to push objects below us
        if (hit.moveDirection.y < -0.3f)
            return;
			
		float pushPower = 2.0f;
        // Apply the push
        Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
        // This replaces the body's velocity rather than adding to it, using only the horizontal
        // part of the hit direction scaled by 2.
        body.velocity = pushDir * pushPower;
    }//OnControllerColliderHit
	
}//O_AgentControls
