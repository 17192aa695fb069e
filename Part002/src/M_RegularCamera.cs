/*
 * Camera behaviour whose only per-frame work is simpleSpring.FixPosition. The spring is
 * initialised in Awake and is enabled and disabled together with this component. DisableCamera and
 * EnableCamera switch the component off and on, and EnableCamera also stores the given camera as
 * CamToChild. The input, movement, impact and string overrides do nothing.
 */
using UnityEngine;

/* This is the script for the person's camera */

public class M_RegularCamera : M_GenericCamera{
	
	private Transform trans;
	private Vector3 startingPosition;
	private Camera camToChild;
	
	public override Camera CamToChild {
		get { return camToChild; }
		set { camToChild = value; }
	}
	
	//Camera spring effect
	public O_Spring.SimpleSpring simpleSpring = new O_Spring.SimpleSpring();
	
	void Awake(){
		simpleSpring.Init();
	}
	
	void Start(){
		
	}
	
	void Update(){
		simpleSpring.FixPosition();
	}
	
	public override void FireWeapon(){
	}
	
	public override void InputVectorMove(Vector3 inputVector){
		
		
	}
	
	public override void InputVectorRot(Vector3 inputVector){
		
	}
	
	public override void MovementVector(Vector3 movement){
	}
	
	public override void MovementSpeed(float speed){
	}
	
	public override void Impact(Vector3 impact){
	}
	
	public override void StringEvent(string namedEvent){
	}
	
	public override void DisableCamera(){
		enabled = false;
	}
	
	public override void EnableCamera(Camera camToSet){
		CamToChild = camToSet;
		enabled = true;
	}
	
	void OnEnable(){
		simpleSpring.Enable();
	}
	
	void OnDisable(){
		simpleSpring.Disable();
	}
}
