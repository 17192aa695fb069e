/*
 * A bullet-tagged collision plays the death animation on gm and stops its other animations,
 * without going through any hit count.
 */
using System;
using UnityEngine;

[Serializable]
public class HeadShot : MonoBehaviour
{
	public GameObject gm;

	public HeadShot()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "bullet")
		{
			Debug.Log("HITTTTTTTTTTTTTTT");
			gm.animation.Play("Daying_on_back", PlayMode.StopAll);
		}
	}
}
