/*
 * Holds motor and crouch settings and records the instance id of the component given to Init.
 * Update only defers to the base O_Modifier behaviour.
 */
using UnityEngine;
using System;

[Serializable]
public class O_CharContModifier : O_Modifier {
	
	public O_CharacterMotorVariables motorVariables = new O_CharacterMotorVariables();
	public O_CrouchControl crouchControl = new O_CrouchControl();
	public void Init (Component comp) {
		instanceId = comp.GetInstanceID();
	}//Init
	
	public override void Update () {
		base.Update();
	}//Update
	
}//O_CharContModifier
