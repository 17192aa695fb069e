using UnityEngine;

public class FPS_Reflection : FPS_Root {
	
	public void OnClass () {
	}//OnClass
	
}//FPS_Reflection
