/*
 * Drives a CharacterController-based character by forwarding frame and physics ticks to whichever
 * O_CharacterMotor is current and feeding it input received through FPS_Events. Movement input is
 * reshaped and passed to the motor in both local and world space. Rotation input turns the body
 * and the camera and also reaches the motor's ladder. Controller hits can start ladder climbing
 * and shove non-kinematic rigidbodies sideways. PlayerStats lowers health and broadcasts it.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class M_Agent_Regular : MonoBehaviour
{
	public CameraInfo camInfo = new CameraInfo();
	public RotatePlayerInfo rotatePlayerInfo = new RotatePlayerInfo();
	public PlayerStats playerStats = new PlayerStats();
	
	public O_CharacterMotor motor = new O_CharacterMotor();
	/// <summary>
	/// Assigned only in ChangeCharacterMotor, which also gives the motor this transform and
	/// controller.
	/// </summary>
	private O_CharacterMotor currentMotor;
	
	private Transform trans;
	private CharacterController contr;
	
	void Awake ()
	{
		trans = transform;
		contr = trans.GetComponent<CharacterController>();
	}
	
	
	void Start ()
	{
		// set default player motor
		
		FPS_Events.ChangeCharacterMotor(motor);
	}
	
	
	
	void Update ()
	{
		// Keeps requesting the default motor on every frame until a ChangeCharacterMotor call has
		// set currentMotor.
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
				// Worked example: (0.3,0,0.4) has length 0.5, is normalised to (0.6,0,0.8), and is
				// then scaled by 0.25 to (0.15,0,0.2). Any length above 1 gives a unit vector.
				speed = v.magnitude;
				v /= speed;
				speed = Mathf.Min(1, speed);
				// then bring scale bring that inside the range of the deadzone
				speed *= speed;
				v *= speed;
			}
			
			// set input direction and actual input direction
			currentMotor.inputMoveDirection = trans.rotation * v;
			// inputMoveDirection is in world space because it is rotated by the body; this copy
			// stays in the body's local axes.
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
		
		// The collider name has to match "Ladder" exactly.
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
		Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
		// Velocity is replaced rather than added to. For a moveDirection of (0.6,0,0.8), the
		// velocity becomes (1.2,0,1.6).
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
			// Input is applied one to one, so yRot 2 moves the pitch by 2 degrees.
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
			// If both limits are zero, the body turns freely by relative steps and rotationY stays
			// unchanged.
			if (minMaxRotation != Vector2.zero)
			{
				rotationY += yRot;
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
			// There is no lower limit. For example, 100 minus 30 damage gives 70, and health can
			// go below zero.
			healthPoints -= damageObj.damageInfo.damage;
			
			FPS_Events.ChangePlayerHealth(healthPoints);
		}
		
	}
	
	
}
