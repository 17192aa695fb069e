/*
 * Bundles damage amount, damage kind and weapon kind, all set in the inspector, with the raycast
 * hit and transform that are filled in at runtime.
 */
using UnityEngine;

[System.Serializable]
public class O_DamageObj 
{
	[System.Serializable]
	public class GiveDamage 
	{
		public int damage;
		public TypeOfDamage typeOfDamage;
		public WeaponType weaponType;
		[HideInInspector]
		public RaycastHit hitInfo;
		[HideInInspector]
		public Transform trans;
	}
	public enum TypeOfDamage {Heavy, Regular, Light, None};
	public enum WeaponType {Laser, Projectile, Bomb, Gas, Dart, Evil, Heavenly, Explosion, Melee};
	public GiveDamage damageInfo = new GiveDamage();
	/// <summary>
	/// Overwrites the shared damageInfo and returns this instance, so calls can chain.
	/// </summary>
	public O_DamageObj SetObject(RaycastHit hit, Transform trans){
		damageInfo.hitInfo = hit;
		damageInfo.trans = trans;
		return this;
	}
}
