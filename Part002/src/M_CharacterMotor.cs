/*
 * Component form of the character motor: drives one O_CharacterMotor with this object's transform
 * and CharacterController and passes its input and ladder through. Also holds the motor's settings
 * types.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(CharacterController))]
public class M_CharacterMotor : MonoBehaviour {
	
	[Serializable]
	public class CharacterMotorMovement {
		public float maxForwardSpeed = 10f;
		public float gravity = 10f;
		public float maxFallSpeed = 20f;
	}//CharacterMotorMovement
	
	[Serializable]
	public class CharacterMotorJumping {
		public float baseHeight = 1f;
	}//CharacterMotorJumping
	
	[Serializable]
	public class CharacterMotorMovingPlatform {
	}//CharacterMotorMovingPlatform
	
	[Serializable]
	public class CharacterMotorSliding {
	}//CharacterMotorSliding
	
	[Serializable]
	public class LadderControls {
		public float climbSpeed = 3f;
		/// <summary>
		/// The negated camera pitch, so a negative value means looking up.
		/// </summary>
		[HideInInspector]
		public float CamRot;
		[HideInInspector]
		public bool onLadder;
		/// <summary>
		/// Whether the ladder was touched during the motor's last Move.
		/// </summary>
		[HideInInspector]
		public bool touched;
		
		public void GetOnLadder () {
			onLadder = true;
			touched = true;
		}//GetOnLadder
	}//LadderControls
	
	[Serializable]
	public class WaterControls {
		public float swimSpeed = 5f;
		public Transform CamTrans;
		[HideInInspector]
		public bool inWater;
		
		public void GetInWater () {
			inWater = true;
		}//GetInWater
		
		public void GetOutOfWater () {
			inWater = false;
		}//GetOutOfWater
	}//WaterControls
	
	public O_CharacterMotor motor = new O_CharacterMotor();
	
	public Vector3 inputMoveDirection {
		get { return motor.inputMoveDirection; }
		set { motor.inputMoveDirection = value; }
	}
	public Vector3 actualInputMoveDirection {
		get { return motor.actualInputMoveDirection; }
		set { motor.actualInputMoveDirection = value; }
	}
	public bool inputJump {
		get { return motor.inputJump; }
		set { motor.inputJump = value; }
	}
	public LadderControls ladder {
		get { return motor.ladder; }
	}
	
	void Awake () {
		motor.tr = transform;
		motor.controller = GetComponent<CharacterController>();
	}//Awake
	
	void Update () {
		motor.Update();
	}//Update
	
}//M_CharacterMotor
