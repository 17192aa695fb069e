using UnityEngine;

public class FPS_GUI : MonoBehaviour {
	
	void Start () {
	}//Start
	
	void Update () {
	}//Update
	
}//FPS_GUI
