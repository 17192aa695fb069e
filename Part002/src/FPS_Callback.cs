/*
 * Declares a nested enum of delegate kinds, a static list of DelegateObjects and static methods
 * whose bodies are empty. Calling EnterList or OnInputMovementVector therefore has no effect, and
 * the list is declared without being assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class FPS_Callback : FPS_Root {
	
	public class DelegateObjects {
		public enum DelegateTypes {
			OnInputMovementVector,
		}//DelegateTypes
		public DelegateObjects(){
		}//()
	}//DelegateObjects
	
	static List<DelegateObjects> delegateList;
	
	static void EnterList() {
		
	}//EnterList
	
	
	//Delegate Control Methods
	
	public static void OnInputMovementVector ( Vector3 input) {
		
		
		
	}//OnInputMovementVector
	
}//FPS_Callback
