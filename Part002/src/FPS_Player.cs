using UnityEngine;

public class FPS_Player : FPS_Root {
	
}//FPS_Player
