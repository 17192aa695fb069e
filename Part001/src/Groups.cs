/*
 * When the scene starts, this spawns the group1 prefab once at a fixed world position with no
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class Groups : MonoBehaviour
{
	public GameObject group1;

	public GameObject group2;

	public GameObject group3;

	public GameObject group4;

	public Groups()
	{
	}

	public virtual void Start()
	{
		Instantiate(group1, new Vector3(572.2715f, 717.9536f, 688.7454f), Quaternion.identity);
	}

	public virtual void Update()
	{
	}
}
