/*
 * While Fire1 is held, this spawns the bullet prefab at this object's position and rotation, at
 * most once per fireRate seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class FireGun : MonoBehaviour
{
	public GameObject bulletfire;

	public int speed;

	public float nextShot;

	public float fireRate;

	public FireGun()
	{
		speed = 2;
		nextShot = 0.1f;
		fireRate = 1f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetButton("Fire1") && Time.time > nextShot)
		{
			Instantiate(bulletfire, transform.position, transform.rotation);
			// With fireRate 1, a shot at 3.2 s blocks the next one until after 4.2 s.
			nextShot = Time.time + fireRate;
		}
	}
}
