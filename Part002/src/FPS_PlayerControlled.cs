using UnityEngine;

public class FPS_PlayerControlled : FPS_Auxiliary {
	
}//FPS_PlayerControlled
