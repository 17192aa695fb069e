/*
 * Member-less class linking FPS_Auxiliary to FPS_Camera in the component hierarchy.
 */
using UnityEngine;
public class FPS_CameraHandler : FPS_Auxiliary {
	
	
	
}//FPS_CameraHandler
