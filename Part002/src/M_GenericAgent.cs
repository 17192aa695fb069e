/*
 * Base agent that turns input and game calls into events other components subscribe to. Update and
 * FixedUpdate raise OnAgentUpdate and OnAgentFixedUpdate. KeyboardInput and FingerInput poll
 * Unity's Input whenever they are called and route presses, clicks and touches to the
 * M_GenericButton list in btnSetup, which SetButtonSetupVariables fills from the object's
 * children. Awake builds info from this component, so an override of Awake has to call the base or
 * info stays null.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_GenericAgent : MonoBehaviour {
	
	/* General info */
	[HideInInspector]
	public O_GeneralInfo info;
	/// <summary>
	/// Holds the camera used for touch raycasts and the buttons that keyboard, mouse and touch
	/// input are routed to.
	/// </summary>
	public SetupInfo btnSetup = new SetupInfo();
	
	/* Movement */
	public O_CharacterMotor agentMovement = new O_CharacterMotor();

	/* Events */
	public event System.Action OnAgentUpdate;
	public event System.Action OnAgentFixedUpdate;
	public event System.Action<Vector3> OnInputMovementVector;
	public event System.Action<Vector3> OnInputRotationVector;
	public event System.Action<bool> OnInputJump;
	public event System.Action<bool> OnInputCrouch;
	public event System.Action OnInputFire;
	public event System.Action<string> OnInputString;
	public event System.Action<int> OnSwitchWeapon;
	public event System.Action OnEventDeath;
	public event System.Action OnEnableAgent;
	public event System.Action OnDisableAgent;
	public event System.Action<Touch, RaycastHit> OnTouchDown;
	public event System.Action<Touch, RaycastHit> OnTouchHold;
	public event System.Action<Touch, RaycastHit> OnTouchUp;
	public event System.Action<int> OnTakeDamage;
	public event System.Action<O_DamageObj> OnTakeDamageObj;
	public event System.Action<O_Modifier> OnModify;
	public event System.Action<ControllerColliderHit> OnEventControllerColliderHit;
	
	
	/* Usage and Inspector Code */
	[ContextMenu("Set Button Setup Variables")]
	public void SetButtonSetupVariables(){
		// The list is cleared first, so running this context-menu entry more than once does not
		// add the same buttons again.
		btnSetup.btnList.Clear();
		btnSetup.btnList.AddRange(gameObject.GetComponentsInChildren<M_GenericButton>());
	}
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor, so the button list is
	/// filled automatically at those times.
	/// </summary>
	public virtual void Reset(){
		SetButtonSetupVariables();
	}
	
	public virtual void Awake(){
		info = new O_GeneralInfo(this);
	}
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		if(OnAgentUpdate != null)
			OnAgentUpdate();
	}
	
	public virtual void FixedUpdate(){
		if(OnAgentFixedUpdate != null)
			OnAgentFixedUpdate();
	}
	
	/// <summary>
	/// Each button with a non-empty buttonName is checked for down, hold and up this frame. The
	/// button whose name matched gets its own callback, and then every button is told that name
	/// through the matching *Info method. An exception from Input, such as one for an undefined
	/// button name, is swallowed for that button only.
	/// </summary>
	public virtual void KeyboardInput(){
		for(int i = 0; i < btnSetup.btnList.Count; i++){
			if(btnSetup.btnList[i].btnInfo.buttonName != string.Empty){
				try{
					if(Input.GetButtonDown(btnSetup.btnList[i].btnInfo.buttonName)){
						btnSetup.btnList[i].OnKeyboardDown();
						for(int x = 0; x < btnSetup.btnList.Count; x++){
							btnSetup.btnList[x].KeyboardDownInfo(btnSetup.btnList[i].btnInfo.buttonName);
						}
					}
					if(Input.GetButton(btnSetup.btnList[i].btnInfo.buttonName)){
						btnSetup.btnList[i].OnKeyboardHold();
						for(int x = 0; x < btnSetup.btnList.Count; x++){
							btnSetup.btnList[x].KeyboardHoldInfo(btnSetup.btnList[i].btnInfo.buttonName);
						}
					}
					if(Input.GetButtonUp(btnSetup.btnList[i].btnInfo.buttonName)){
						btnSetup.btnList[i].OnKeyboardUp();
						for(int x = 0; x < btnSetup.btnList.Count; x++){
							btnSetup.btnList[x].KeyboardUpInfo(btnSetup.btnList[i].btnInfo.buttonName);
						}
					}	
				}catch{}
			}
			//mouse
			for(int x = 0; x < 3; x++){
				// Mouse buttons 0 to 2 and the mouse movement axes are passed to every listed
				// button on its pass, including buttons with an empty buttonName.
				if(Input.GetMouseButtonDown(x)){
					btnSetup.btnList[i].MouseClickDown(x);
				}
				if(Input.GetMouseButton(x)){
					btnSetup.btnList[i].MouseClickHold(x);
				}
				if(Input.GetMouseButtonUp(x)){
					btnSetup.btnList[i].MouseClickUp(x);
				}
			}
			btnSetup.btnList[i].MouseMoveInfo(new Vector3(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"),0f));
		}
	}
	
	/* Input example via GUI Buttons. 
	   This handles how fingers are registered to various guibuttons so that you can use
	   multiple fingers on multiple different buttons at once
	*/
	public virtual void FingerInputEvents(){
		if(Input.touches.Length > 0){
			for(int x = 0; x < Input.touches.Length; x++){
				TouchPhase touchPhase = Input.touches[x].phase;
				if(touchPhase == TouchPhase.Began){
					
				}
				if(touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary){
					
				}
				if(touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled){
					
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// A touch that begins is raycast from guiCam. The button whose colBtn matches the hit collider
	/// gets OnTouchDown and takes that finger's id. Later Moved, Stationary, Ended and Canceled
	/// phases are matched by finger id rather than by raycast, so they reach the same button even
	/// if the finger slides off it. Every button also receives each raw touch through its
	/// *Information methods.
	/// </summary>
	public virtual void FingerInput(){
		foreach (Touch t in Input.touches){
			if(t.phase == TouchPhase.Began){
				RaycastHit hit;
				// The ray reaches as far as the GUI camera's far clip distance. When nothing is
				// hit, hit.collider is null, so only a button whose colBtn is also null would
				// match.
				Physics.Raycast(btnSetup.guiCam.ScreenPointToRay(new Vector3(t.position.x,t.position.y,0f)), out hit, btnSetup.guiCam.far);
				for(int x = 0; x < btnSetup.btnList.Count; x++){
					if(btnSetup.btnList[x].btnInfo.colBtn == hit.collider){
						btnSetup.btnList[x].OnTouchDown(t);
						btnSetup.btnList[x].btnInfo.fingerId = t.fingerId;
					}
					btnSetup.btnList[x].DownInformation(t);
				}
			}

			if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary){
				for(int x = 0; x < btnSetup.btnList.Count; x++){
					if(t.fingerId == btnSetup.btnList[x].btnInfo.fingerId){
						btnSetup.btnList[x].OnTouchHold(t);
					}
					btnSetup.btnList[x].HoldInformation(t);
				}
			}
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled){
				for(int x = 0; x < btnSetup.btnList.Count; x++){
					if(t.fingerId == btnSetup.btnList[x].btnInfo.fingerId){
						btnSetup.btnList[x].OnTouchUp(t);
						// After release the button keeps fingerId 1111 until a Began touch on its
						// collider assigns it a new id.
						btnSetup.btnList[x].btnInfo.fingerId = 1111;
					}
					btnSetup.btnList[x].UpInformation(t);
				}
			}
		}
}

	

	
	/* Input Functions */
	public virtual void InputMovementVector(Vector3 movement){
		// Each of these methods raises its matching event only when the event has subscribers, so
		// a call with no listeners does nothing.
		if(OnInputMovementVector != null)
			OnInputMovementVector(movement);
	}
	
	public virtual void InputRotationVector(Vector3 rotation){
		if(OnInputRotationVector != null)
			OnInputRotationVector(rotation);
	}
	
	/// <summary>
	/// Acceleration, braking and string commands are accepted here but ignored; the methods are
	/// virtual so a subclass can give them behaviour.
	/// </summary>
	public virtual void InputAcceleration(float accel){}
	
	public virtual void InputBrake(float brake){}
	
	public virtual void InputFire(){
		if(OnInputFire != null)
			OnInputFire();
	}
	
	public virtual void InputCrouch(bool isCrouching){
		if(OnInputCrouch != null)
			OnInputCrouch(isCrouching);
	}
	
	public virtual void InputJump(bool isJumping){
		if(OnInputJump != null)
			OnInputJump(isJumping);
	}
	
	public virtual void InputString(string command){}
	
	
	/// <summary>
	/// Unlike KeyboardInput, these methods do not poll Input; they pass a button name supplied by
	/// the caller to every button.
	/// </summary>
	public virtual void InputKeyboardDown(string buttonName){
		for(int i = 0; i < btnSetup.btnList.Count; i++){
			btnSetup.btnList[i].KeyboardDownInfo(buttonName);
		}
	}
	
	public virtual void InputKeyboardHold(string buttonName){
		for(int i = 0; i < btnSetup.btnList.Count; i++){
			btnSetup.btnList[i].KeyboardHoldInfo(buttonName);
		}
	}
	
	
	public virtual void InputKeyboardUp(string buttonName){
		for(int i = 0; i < btnSetup.btnList.Count; i++){
			btnSetup.btnList[i].KeyboardUpInfo(buttonName);
		}
	}

	
	/* Event Functions */
	public virtual void SwitchWeapon(int weaponNum){
		if(OnSwitchWeapon != null)
			OnSwitchWeapon(weaponNum);
	}
	
	public virtual void DisableAgent(){
		if(OnDisableAgent != null)
			OnDisableAgent();
	}
	
	public virtual void EnableAgent(){
		if(OnEnableAgent != null)
			OnEnableAgent();
	}
	/// <summary>
	/// There are two overloads: a plain amount raises OnTakeDamage and a damage object raises
	/// OnTakeDamageObj. Neither overload raises the other event.
	/// </summary>
	public virtual void TakeDamage(int damage){
		if(OnTakeDamage != null)
			OnTakeDamage(damage);
	}
	public virtual void TakeDamage(O_DamageObj damage){
		if(OnTakeDamageObj != null)
			OnTakeDamageObj(damage);
	}
	public virtual void Death(){
		if(OnEventDeath != null)
			OnEventDeath();
	}
	public virtual void Modify(O_Modifier modifier){
		if(OnModify != null)
			OnModify(modifier);
	}


	
	/// <summary>
	/// Unity calls this when this object's CharacterController hits a collider while moving, and
	/// the hit is passed on through OnEventControllerColliderHit.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(OnEventControllerColliderHit != null)
			OnEventControllerColliderHit(hit);
	}
	
	/// <summary>
	/// The class is serializable so that guiCam and the button list can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public class SetupInfo{
		public Camera guiCam;
		public List<M_GenericButton> btnList = new List<M_GenericButton>();
	}
}
