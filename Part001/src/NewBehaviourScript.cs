/*
 * When hit by a lazer-tagged object, this removes that object and plays the death animation here,
 * stopping any other animation.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	public NewBehaviourScript()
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
		if (collision.gameObject.tag == "lazer")
		{
			Destroy(collision.gameObject);
			animation.Play("Daying_on_back", PlayMode.StopAll);
		}
	}
}
