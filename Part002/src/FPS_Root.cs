using UnityEngine;

public class FPS_Root : MonoBehaviour {
	
}//FPS_Root
