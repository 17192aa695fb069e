/*
 * MonoBehaviour whose Start and Update are empty, so attaching it does nothing.
 */
using UnityEngine;

public class FPS_Button : MonoBehaviour {
	#region | Methods |
	void Start () {
	}//Start
	
	void Update () {
	}//Update
	
	
	#endregion
}//FPS_Button
