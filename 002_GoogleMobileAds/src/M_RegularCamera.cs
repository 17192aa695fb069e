using UnityEngine;

/* This is the script for the person's camera */

public class M_RegularCamera : MonoBehaviour{
	
	private Transform trans;
	private Vector3 startingPosition;
	private Camera camToChild;
	
	//Camera spring effect
	public O_Spring.SimpleSpring simpleSpring = new O_Spring.SimpleSpring();
	
	/// <summary>
	/// The spring is set up once here, and enabled or disabled along with the component, so turning
	/// the camera off pauses the effect.
	/// </summary>
	void Awake(){
		simpleSpring.Init();
	}
	
	void Start(){
		
	}
	
	void Update(){
	}
	
	void InputVectorMove(Vector3 inputVector){
		
		
	}
	
	void InputVectorRot(Vector3 inputVector){
		
	}
	
	void OnEnable(){
		simpleSpring.Enable();
	}
	
	void OnDisable(){
		simpleSpring.Disable();
	}
}
