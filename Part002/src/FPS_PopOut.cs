using UnityEngine;

public class FPS_PopOut : FPS_Player {
	
	
	
}//FPS_PopOut
