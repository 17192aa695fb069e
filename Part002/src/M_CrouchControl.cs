using UnityEngine;

public class M_CrouchControl : MonoBehaviour {
	
	public Transform playerObj;
	public Transform mainObj;
	public CharacterController contr;
	public float speed = 0.5f;
	
	private float mainToPos = 0.5f;
	private float contrSizeTo = 2f;
	
	public void ChangeVariables(float mainPos, float contrSize){
		mainToPos = mainPos;
		contrSizeTo = contrSize;
	}
	
	void Update(){
		if(mainToPos != mainObj.localPosition.y){
			// SmoothStep with a fixed speed covers part of the gap each frame, so the camera eases
			// toward the target height over several frames.
			mainObj.localPosition = new Vector3(0f,Mathf.SmoothStep(mainObj.localPosition.y,mainToPos,speed), 0);
		}
		
		if(contr.height != contrSizeTo){
			//Update the size
			float to = Mathf.SmoothStep(contr.height, contrSizeTo, speed);
			//This it the difference in height. So if we were to just modify the height, the character would go up
			//So to fix that we need to move the object position to a lower pos. so that way he will be on the ground fine.
			float dif = contr.height - to;
			contr.height = to;
			//Only change position if necessary.
			//This keeps the feet in place as well as raising him up so he does not fall through the ground
			//on steep hills
			if(to > 0){
				// The body moves by half the height change because the controller is centred on
				// its transform. For example, going from height 2 to 1.8 gives a dif of 0.2, so
				// the body moves down 0.1.
				playerObj.position = new Vector3(playerObj.position.x, playerObj.position.y + (dif/-2f),playerObj.position.z);
			}
		}
	}
}
