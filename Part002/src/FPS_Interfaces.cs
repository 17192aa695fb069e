/*
 * Declares the I_Shoot contract, a parameterless Shoot, beside an empty component.
 */
using UnityEngine;

public class FPS_Interfaces : MonoBehaviour {
	
	
	
}//FPS_Interfaces

public interface I_Shoot {
	void Shoot();
}//I_Shoot
