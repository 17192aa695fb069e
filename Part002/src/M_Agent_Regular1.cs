/*
 * Steers a CharacterController-based character by passing frame and physics ticks to the current
 * O_CharacterMotor and supplying it with input from FPS_Events. Movement input is eased by
 * squaring its length and given to the motor both relative to the body and in world space.
 * Rotation input yaws the body and pitches the camera within inspector limits, and the camera
 * angle is also passed to the motor's ladder. Controller hits can trigger ladder mounting and push
 * loose rigidbodies horizontally. PlayerStats subtracts damage and broadcasts the new health.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class M_Agent_Regular1 : MonoBehaviour
{
	public CameraInfo camInfo = new CameraInfo();
	public RotatePlayerInfo rotatePlayerInfo = new RotatePlayerInfo();
	public PlayerStats playerStats = new PlayerStats();
	
	public O_CharacterMotor motor = new O_CharacterMotor();
	/// <summary>
	/// Set only through ChangeCharacterMotor, which attaches the cached transform and controller.
	/// </summary>
	private O_CharacterMotor currentMotor;
	
	private Transform trans;
	private CharacterController contr;
	
	void Awake ()
	{
		trans = transform;
		// Cached here so the values are ready before Start requests the default motor.
		contr = trans.GetComponent<CharacterController>();
	}
	
	
	void Start ()
	{
		// set default player motor
		
		FPS_Events.ChangeCharacterMotor(motor);
	}
	
	
	
	void Update ()
	{
		if (currentMotor == null)
		{
			FPS_Events.ChangeCharacterMotor(motor);
		}
		
		try
		{
			currentMotor.Update();
		}
		catch
		{
			
		}
	}
	
	
	
	void FixedUpdate ()
	{
		try
		{
			currentMotor.FixedUpdate();
		}
		catch
		{
			
		}
	}
	
	
	private void OnEnable ()
	{
		FPS_Events.OnChangeCharacterMotor += ChangeCharacterMotor;
		FPS_Events.OnInputMovementVector += InputMovementVector;
		FPS_Events.OnInputRotationVector += InputRotationVector;
	}
	
	
	private void OnDisable ()
	{
		FPS_Events.OnChangeCharacterMotor -= ChangeCharacterMotor;
		FPS_Events.OnInputMovementVector -= InputMovementVector;
		FPS_Events.OnInputRotationVector -= InputRotationVector;
	}
	
	
	
	
	void InputMovementVector (Vector3 movement)
	{
		try
		{
			Vector3 v = movement;
			float speed = 0; 
			
			// linear interpolate between full and zero
			// this will lead to a full speed at the outer deadzone
			// and zero power in the inner deadzone
			if (v != Vector3.zero)
			{
				// Worked example: a length of 0.8 becomes a unit direction times 0.64, so small
				// stick tilts give small speeds.
				speed = v.magnitude;
				v /= speed;
				speed = Mathf.Min(1, speed);
				// then bring scale bring that inside the range of the deadzone
				speed *= speed;
				v *= speed;
			}
			
			// set input direction and actual input direction
			currentMotor.inputMoveDirection = trans.rotation * v;
			currentMotor.actualInputMoveDirection = v;
		}
		catch
		{
			
		}
	}
	
	
	
	
	
	void InputRotationVector (Vector3 rotation)
	{
		// rotate the character physics model on the y axis
		rotatePlayerInfo.Rotate(rotation.x);
		
		// rotate the camera on the x axis
		camInfo.Rotate(rotation.y);
		
		// telt the motor the camera y rotation
		currentMotor.ladder.CamRot = -camInfo.rotationY;
	}
	
	
	
	void ChangeCharacterMotor (O_CharacterMotor motorObj)
	{
		// When the same motor is sent again, nothing is rebound.
		if (currentMotor != motorObj)
		{
			currentMotor = motorObj;
			currentMotor.tr = trans;
			currentMotor.controller = contr;
		}
	}
	
	
	
	
	
	
	
	
	
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		currentMotor.OnControllerColliderHit(hit);
		
		// Only a collider whose name exactly matches "Ladder" triggers mounting.
		if (hit.collider.name == "Ladder")
		{
			try
			{
				currentMotor.ladder.GetOnLadder();
			}
			catch
			{
				
			}
		}
		
		Rigidbody body = hit.collider.attachedRigidbody;
		
		// no rigidbody
		if (body == null || body.isKinematic)
			return;
		
		// We dont want to push objects below us
		if (hit.moveDirection.y < -0.3f)
			return;
		
		// Calculate push direction from move direction,
		// we only push objects to the sides never up and down
		
		// If you know how to pull objects with this script,
		// this is how you do it
		// You just use -pushDir as the force
		float pushPower = 2;
		// Dropping the Y component keeps pushes horizontal. A sloped move therefore pushes with
		// less than the full power of 2.
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		body.velocity = pushDir * pushPower;
		
	}
	
	
	
	
	[Serializable]
	public class CameraInfo
	{
		public Transform camObj;
		public Vector2 minMaxRotation;
		
		[HideInInspector]
		public float rotationY;
		
		public void Rotate (float yRot)
		{
			// Input is applied one to one. For example, a pitch of 10 plus 5 gives 15 before
			// clamping.
			rotationY += yRot;
			rotationY = Mathf.Clamp(rotationY, minMaxRotation.x, minMaxRotation.y);	// set min and max rotation for camera 1 = down  2 = up
			
			camObj.localEulerAngles = new Vector3(-rotationY, 0, 0);
		}
	}
	
	
	
	[Serializable]
	public class RotatePlayerInfo
	{
		public Transform thisTrans;
		public Vector2 minMaxRotation;
		
		[HideInInspector]
		public float rotationY;
		
		public void Rotate (float yRot)
		{
			// Zero limits mean the body turns without limit, and rotationY is not tracked.
			if (minMaxRotation != Vector2.zero)
			{
				rotationY += yRot;
				// Both limits are used as they stand. For example, with limits (-60,60), a yaw of
				// 55 plus 10 is clamped to 60.
				rotationY = Mathf.Clamp(rotationY, minMaxRotation.x, minMaxRotation.y);
				thisTrans.localEulerAngles = new Vector3(0, rotationY, 0);
			}
			else
				thisTrans.Rotate(0, yRot, 0);
		}
	}
	
	
	
	
	[Serializable]
	public class PlayerStats
	{
		public int healthPoints = 100;
		
		public void TakeDamage (O_DamageObj damageObj)
		{
			healthPoints -= damageObj.damageInfo.damage;
			
			// Sends the reduced health, which is not floored at zero, to FPS_Events listeners.
			FPS_Events.ChangePlayerHealth(healthPoints);
		}
		
	}
	
	
}
