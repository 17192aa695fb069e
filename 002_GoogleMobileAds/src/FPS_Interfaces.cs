using UnityEngine;

public class FPS_Interfaces : MonoBehaviour {
	
	
	
}//FPS_Interfaces
