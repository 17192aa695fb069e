/*
 * Holds the guns found under the agent and cycles between them. A switch picks a new index and
 * asks the current gun to switch out, handing over a callback. That callback makes
 * guns[currentGunNum] current and switches it in. Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class O_WeaponControls {
    
	[HideInInspector]
	public M_GenericGun currentGun;
	[HideInInspector]
	public List<M_GenericGun> guns = new List<M_GenericGun>();
	[HideInInspector]
	public int currentGunNum;
    System.Action del;
	
	public int SwitchWeapon() 
	{
		currentGunNum++;
		// Wraps past the end, so with three guns index 2 goes back to 0.
		if(currentGunNum >= guns.Count)
			currentGunNum = 0;
        del = WeaponJustSwitchedOut;
        currentGun.SwitchOutWeapon(del);
		return currentGunNum;
	}
	
	public int SwitchWeapon(int weaponNum) 
	{
		// An out-of-range number leaves the index as it is, but the current gun is still asked to
		// switch out.
		if(weaponNum < guns.Count && weaponNum >= 0)
			currentGunNum = weaponNum;
        del = WeaponJustSwitchedOut;
        currentGun.SwitchOutWeapon(del);
		return currentGunNum;
	}
	
	public void WeaponJustSwitchedOut() 
	{
		currentGun = guns[currentGunNum];
		currentGun.SwitchInWeapon();
	}
	
	public void Init(O_GeneralInfo info)
	{
		guns.AddRange(info.agent.GetComponentsInChildren<M_GenericGun>());
		// Throws if the agent has no guns beneath it.
		currentGun = guns[0];
	}
}
