/*
 * Base gun that exposes events for firing, movement and rotation input, impacts, named strings and
 * switching out. Only EventFireWeapon, InputVectorMove and InputVectorRot raise events here. The
 * other virtual methods are empty, so this class never raises OnMovementVector, OnMovementSpeed,
 * OnImpact, OnStringEvent or OnSwitchOutWeapon.
 */
using UnityEngine;

public class M_GenericGun : MonoBehaviour {
	
	/* This event will only happen if the weapon is there it is firing */
	public event System.Action OnFireWeapon;
	public event System.Action<Vector3> OnInputVectorMove;
	public event System.Action<Vector3> OnInputVectorRot;
	public event System.Action<Vector3> OnMovementVector;
	public event System.Action<float> OnMovementSpeed;
	public event System.Action<Vector3> OnImpact;
	public event System.Action<string> OnStringEvent;
	public event System.Action<System.Action> OnSwitchOutWeapon;
	
	/// <summary>
	/// FireWeapon does not raise OnFireWeapon; EventFireWeapon has to be called for that.
	/// </summary>
	public virtual void FireWeapon(){}
	
	public virtual void EventFireWeapon(){
		if(OnFireWeapon != null)
			OnFireWeapon();
	}
	
	public virtual void InputVectorMove(Vector3 inputVector){
		if(OnInputVectorMove != null)
			OnInputVectorMove(inputVector);
	}
	
	public virtual void InputVectorRot(Vector3 inputVector){
		if(OnInputVectorRot != null)
			OnInputVectorRot(inputVector);
	}
	
	public virtual void MovementVector(Vector3 movement){}
	
	public virtual void MovementSpeed(float speed){}
	
	public virtual void Impact(Vector3 impact){}
	
	public virtual void StringEvent(string namedEvent){}
	
	public virtual void DisableWeapon(){}
	
	public virtual void EnableWeapon(){}
	
	public virtual void SwitchOutWeapon(System.Action del){}
	
	public virtual void SwitchInWeapon(){
	}
}
