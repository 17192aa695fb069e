/*
 * Empty subclass that places agents under FPS_PlayerControlled and adds no members.
 */
using UnityEngine;

public class FPS_Agent : FPS_PlayerControlled {
	
	
	
}//FPS_Agent
