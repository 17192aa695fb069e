/*
 * Member-less FPS_Auxiliary subclass, so it behaves exactly as its base classes.
 */
using UnityEngine;
public class FPS_Gun : FPS_Auxiliary {
	
	
	
}//FPS_Gun
