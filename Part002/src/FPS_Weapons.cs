using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Static weapon list with a current index; switching hides the old weapon and expects
/// FinishedHiding to show the new one.
/// </summary>
public class FPS_Weapons : FPS_Root {
	
	[Serializable]
	public class Weapon {
		public string name;
		public int index;
		public Action Fire, HideWeapon, ShowWeapon, Reload;
	}//Weapon
	
	static List<Weapon> weaponList = new List<Weapon>();
	
	public static void AddWeapon (Weapon weapon){
		weaponList.Add(weapon);
	}//AddWeapon
	
	public static void RemoveWeapon (Weapon weapon) {
		int at = weaponList.IndexOf(weapon);
		weaponList.Remove(weapon);
		// The current position follows its weapon, and goes to the first when it falls off the end.
		if(at >= 0 && at < currentWeaponIndex){
			currentWeaponIndex--;
		}//if
		if(currentWeaponIndex >= weaponList.Count){
			currentWeaponIndex = 0;
		}//if
	}//RemoveWeapon
	
	/// <summary>
	/// This is a position in weaponList, not a Weapon.index value.
	/// </summary>
	static int currentWeaponIndex = 0;
	static int i;
	/// <summary>
	/// Matches on Weapon.index; with no match nothing is hidden and the current weapon stays.
	/// </summary>
	public static void SwitchWeapon (int index) {
		for(i = 0; i < weaponList.Count; i++){
			if(weaponList[i].index == index){
				// A duplicate index hides again and the last match wins.
				weaponList[currentWeaponIndex].HideWeapon();
				currentWeaponIndex = i;
			}//if
		}//for
	}//SwitchWeapon
	
	public static void SwitchWeapon (string name) {
		for(i = 0; i < weaponList.Count; i++){
			if(weaponList[i].name == name){
				weaponList[currentWeaponIndex].HideWeapon();
				currentWeaponIndex = i;
			}//if
		}//for
	}//SwitchWeapon
	
	/// <summary>
	/// Cycles to the next weapon, wrapping to the first; an empty list throws on the first line.
	/// </summary>
	public static void SwitchWeapon () {
		weaponList[currentWeaponIndex].HideWeapon();
		
		if((currentWeaponIndex + 1) >= weaponList.Count){
			currentWeaponIndex = 0;
		} else {
			currentWeaponIndex++;
		}
	}//SwitchWeapon
	
	/// <summary>
	/// Skips hiding and shows the matched weapon at once.
	/// </summary>
	public static void ForceSwitchWeapon (int index) {
		
		for(i = 0; i < weaponList.Count; i++){
			if(weaponList[i].index == index){
				currentWeaponIndex = i;
				FinishedHiding();
			}//if
		}//for
		
	}//ForceSwitchWeapon
	
	public static void FinishedHiding () {
		weaponList[currentWeaponIndex].ShowWeapon();
	}//FinishedHiding
	
	public static List<Weapon> GetWeaponList () {
		return weaponList;
	}//GetWeaponList
	
	public static Weapon GetCurrentWeapon () {
		return weaponList[currentWeaponIndex];
	}//GetCurrentWeapon
	
}//FPS_Weapons
