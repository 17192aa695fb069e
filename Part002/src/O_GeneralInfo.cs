/*
 * Bundle of references taken from one MonoBehaviour: its transform, GameObject and common
 * components, the M_GenericAgent on its root, the M_GenericGun on the same object and the first
 * M_GenericCamera under the root. Init reads these once, so later component changes are not
 * reflected. The parameterless constructor leaves every field null until Init is called.
 */
using UnityEngine;

public class O_GeneralInfo {
	
	public Transform trans;
	public GameObject obj;
	public Animation anim;
	public AudioSource audioSrc;
	public CharacterController contr;
	public Collider col;
	
	public M_GenericAgent agent;
	public M_GenericGun genGun;
	public M_GenericCamera genCam;
	
	public MonoBehaviour thisMono;
	
	public O_GeneralInfo(){}
	

	
	public O_GeneralInfo (MonoBehaviour mono)  {
		Init(mono);
	}
	
	public virtual void Init(MonoBehaviour mono){
		this.trans = mono.transform;
		this.obj = mono.gameObject;
		this.anim = mono.animation;
		this.audioSrc = mono.audio;
		this.contr = mono.gameObject.GetComponent<CharacterController>();
		this.col = mono.collider;
		
		this.agent = trans.root.GetComponent<M_GenericAgent>();
		this.genGun = obj.GetComponent<M_GenericGun>();
		this.genCam = trans.root.GetComponentInChildren<M_GenericCamera>();
	
		this.thisMono = mono;
	}

}
