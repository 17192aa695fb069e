/*
 * Tracer that, on Shoot, casts a ray along its forward axis up to bulletInfo.distance and plays
 * the impact at the hit point. Unlike M_RegularBullet, it deals no damage, applies no force and
 * does not deactivate itself.
 */
using UnityEngine;

public class M_TracerBullet : MonoBehaviour,I_Shoot {
	
	private RaycastHit hitInfo;
	
	public BulletInfo bulletInfo = new BulletInfo();
	
	private Transform trans;
	
	public O_HandleImpact handleImpact = new O_HandleImpact();
	
	
	void Awake(){
		this.trans = transform;
	}
	
	
	public void Shoot(){
		if(Physics.Raycast(new Ray(trans.position,trans.forward),out hitInfo,bulletInfo.distance)){
			try{
				handleImpact.Impact(hitInfo);
			}catch{}
		}
	}
	
	void ReachTarget(){
	}
	
	[System.Serializable]
	public class BulletInfo{
		
		public float distance = 500.0f;	
	}
}
