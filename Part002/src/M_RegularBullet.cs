/*
 * Hitscan bullet: Shoot casts a ray from the object's position along its forward axis, up to
 * bulletInfo.distance and only against layerMask. On a hit it plays the impact, sends TakeDamage
 * with damageInfo to the hit object and pushes any hit rigidbody forward with forceApplied. An
 * exception in those steps is swallowed. Hit or miss, the bullet object is then deactivated.
 */
using UnityEngine;

public class M_RegularBullet : M_GenericBullet {
	
	private RaycastHit hitInfo;
	
	public BulletInfo bulletInfo = new BulletInfo();
	
	private Transform trans;
	private GameObject obj;
	
	public O_HandleImpact handleImpact = new O_HandleImpact();
	
	public O_DamageObj damageInfo = new O_DamageObj();
	
	
	/// <summary>
	/// Caches the transform and GameObject that Shoot reads.
	/// </summary>
	void Awake(){
		this.trans = transform;
		this.obj = gameObject;
	}
	
	
	/* Fires the bullet */
	public override void Shoot(){
		if(Physics.Raycast(new Ray(trans.position,trans.forward),out hitInfo,bulletInfo.distance,bulletInfo.layerMask)){
			try{
				handleImpact.Impact (hitInfo);
				// DontRequireReceiver lets the ray hit objects that have no TakeDamage method
				// without raising an error.
				hitInfo.transform.SendMessage("TakeDamage",damageInfo.SetObject(hitInfo,trans),SendMessageOptions.DontRequireReceiver);
				
				if(hitInfo.rigidbody != null){
					hitInfo.rigidbody.AddForceAtPosition(trans.TransformDirection(Vector3.forward) * bulletInfo.forceApplied, hitInfo.point);
				}
			}catch{}
		}
		
		obj.SetActive(false);
	}
	
	void ReachTarget(){
	}
	
	void TakeDamage(O_DamageObj damageObj){
	}
	
	void OnDestroy(){
		S_ObjectSpawner<Transform>.ClearOutDictionary();
	}
	
	[System.Serializable]
	public class BulletInfo{
		
		public LayerMask layerMask;
		public float distance = 500.0f;	
		public float forceApplied = 3.5f;
	}
}
