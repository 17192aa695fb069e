/*
 * Adds no members, so it behaves exactly as FPS_CameraHandler and its base classes.
 */
using UnityEngine;

public class FPS_Camera : FPS_CameraHandler {
	
	
	
}//FPS_Camera
