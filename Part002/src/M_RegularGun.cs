/*
 * Gun built on M_GenericGun that keeps a fire cooldown, blends movement animations and handles
 * switching out. Awake gathers this object's references into info, records its local position,
 * registers the idle, move and fire clips and initialises the spring. SwitchOutWeapon stores a
 * callback and, once the move-out clip's length has passed, TurnWeaponOn runs that callback and
 * then calls DisableWeapon. EnableWeapon puts parentTargetTrans at the local position this object
 * had in Awake.
 */
using UnityEngine;

public class M_RegularGun : M_GenericGun {
	
	public WeaponInfo weaponInfo = new WeaponInfo();
	
	
	public O_WeaponAnimation weaponAnimationObj = new O_WeaponAnimation();
	
	private Vector3 startingPosition;
	
	private O_GeneralInfo info;
	
	//Camera spring effect
	public O_Spring.SimpleSpring simpleSpring = new O_Spring.SimpleSpring();
	
	void Awake(){
		info = new O_GeneralInfo(this);
		
		startingPosition = info.trans.localPosition;
		
		weaponAnimationObj.Init(info);
		simpleSpring.Init();
		DisableWeapon();
	}
	
	void Start () {}
	
    // Update is called once per frame
    void Update(){
    }
	
	void LateUpdate(){
	}
	
	public override void FireWeapon(){
		base.FireWeapon();
		// Only fireCounter is updated here. With fireRate 0.2, a call at 1.0 s sets fireCounter to
		// 1.0, a call at 1.1 s is ignored, and the next call after 1.2 s is accepted.
		if(Time.time - weaponInfo.fireCounter > weaponInfo.fireRate){
			weaponInfo.fireCounter = Time.time;
		}
	}
	
	public override void InputVectorMove(Vector3 inputVector){
		base.InputVectorMove(inputVector);
	}
	
	public override void InputVectorRot(Vector3 inputVector){
		base.InputVectorRot(inputVector);
	}
	
	public override void MovementVector(Vector3 movement){
	}
	
	public override void MovementSpeed(float speed){
	}
	
	public override void Impact(Vector3 impact){
	}
	
	public override void StringEvent(string namedEvent){
	}
	
	public override void SwitchOutWeapon(System.Action del){
		base.SwitchOutWeapon(del);
		
		// The callback is kept in weaponInfo so TurnWeaponOn can run it later. A second switch-out
		// within the delay replaces it, so every pending TurnWeaponOn runs the newer callback.
		weaponInfo.del = del;
		
		// The delay is the MoveOut clip's length in seconds, so the callback runs when the
		// move-out animation ends.
		Invoke("TurnWeaponOn", weaponAnimationObj.w_MoveOut.length);
	}
	
	public override void SwitchInWeapon(){
		base.SwitchInWeapon();
	}
	
	void TurnWeaponOn(){
		weaponInfo.del();
		TurnWeaponOff();
	}
	
	void TurnWeaponOff(){
		DisableWeapon();
	}
	
	public override void DisableWeapon(){
	}
	
	public override void EnableWeapon(){
		weaponAnimationObj.parentTargetTrans.localPosition = startingPosition;
	}

	[System.Serializable]
	public class WeaponInfo{
		
		[HideInInspector]
		public float fireCounter = 0.0f;

		public float fireRate = 0.2f;
		public Transform bullet;
		
		[HideInInspector]
		public System.Action del;
		
		public I_Shoot muzzle;
	}
	
	[System.Serializable]
	public class O_WeaponAnimation{
		public Animation environmentAnimObj;
		public Animation movementAnimObj;
		public Animation weaponAnimObj;
		public Transform targetTrans;
		public Transform parentTargetTrans;
		public AnimationClip w_Idle;
		public AnimationClip w_Move;
		public AnimationClip w_Fire;
		public AnimationClip w_MoveIn;
		public AnimationClip w_MoveOut;
		
		
		/// <summary>
		/// The idle, move and fire clips and both Animation components must be assigned, because
		/// their names are read here.
		/// </summary>
		public void Init(O_GeneralInfo info){
			/* Set Animation Names */
			this.movementAnimObj.AddClip(w_Idle, w_Idle.name);
			this.movementAnimObj.AddClip(w_Move, w_Move.name);
			this.weaponAnimObj.AddClip(w_Fire, w_Fire.name);
		}
		
		/// <summary>
		/// A zero vector blends the idle clip toward weight 0.5; any other input blends the move
		/// clip toward weight 0.2. Both use the default fade length.
		/// </summary>
		public void InputVectorMove(Vector3 inputVector){
			if(inputVector == Vector3.zero){
				this.movementAnimObj.Blend(w_Idle.name,0.5f);
			}else{
				this.movementAnimObj.Blend(w_Move.name,0.2f);
			}
		}
		
		/// <summary>
		/// Sets the playback speed of the move clip: 1 plays it at normal speed and 2 plays it
		/// twice as fast.
		/// </summary>
		public void MovementSpeed(float speed){
			this.movementAnimObj[w_Move.name].speed = speed;
		}
	}
}
