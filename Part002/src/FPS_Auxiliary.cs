/*
 * Empty FPS_Player subclass that FPS_CameraHandler, FPS_Gun and FPS_PlayerControlled derive from.
 */
using UnityEngine;

public class FPS_Auxiliary : FPS_Player {
	
	
	
}//FPS_Auxiliary
