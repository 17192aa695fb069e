/*
 * Runs one enemy once it is alerted. callRotate starts callForAttack every 0.01 seconds, which
 * turns the enemy toward the Player-tagged object and walks it to point. Rotate stores in
 * direction how squarely the enemy faces the player, and shootFire reads that value before
 * spawning a projectile. Bullet hits set die, and the next repeating call plays the death
 * animation and stops the repeat.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
	public GameObject lazer_Pref;

	public float fireRate;

	public float nextShot;

	public Transform target;

	public int moveSpeed;

	public int rotationSpeed;

	public int maxDistance;

	public Transform ME;

	public object getIntial;

	public object targetRot;

	private Vector3 dir;

	private float direction;

	public int bulletHit;

	public float enemyDistance;

	public float enemyRange;

	public bool range;

	public GameObject point;

	public float speed;

	public bool die;

	public Enemy()
	{
		fireRate = 0.5f;
		nextShot = 0.01f;
		moveSpeed = 2;
		rotationSpeed = 1;
		enemyRange = 40f;
		speed = 5f;
	}

	public virtual void Awake()
	{
		ME = transform;
	}

	/// <summary>
	/// An object tagged Player must exist, because Update reads target every frame.
	/// </summary>
	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		getIntial = ME.rotation;
	}

	public virtual void Update()
	{
		enemyDistance = Vector3.Distance(ME.position, target.position);
	}

	public virtual void Rotate()
	{
		// Each call covers rotationSpeed times deltaTime of the remaining angle, so at 60 fps that
		// is about 1.7 percent.
		ME.rotation = Quaternion.Slerp(ME.rotation, Quaternion.LookRotation(target.position - ME.position), rotationSpeed * Time.deltaTime);
		dir = (target.position - transform.position).normalized;
		direction = Vector3.Dot(dir, transform.forward);
	}

	public virtual void attack()
	{
		transform.position = Vector3.MoveTowards(transform.position, point.transform.position, speed * Time.deltaTime);
		animation.wrapMode = WrapMode.Loop;
		animation.Play("Walking");
		animation["Walking"].speed = 0.8f;
		if (transform.position == point.transform.position)
		{
			animation.wrapMode = WrapMode.Loop;
			animation.Play("Fire_standing");
		}
		if (die)
		{
			animation.wrapMode = WrapMode.Once;
			animation.Play("Daying_on_back", PlayMode.StopAll);
			// Stopping the repeat here ends the turning and walking after death, and die stays set
			// so that no later alert starts it again.
			CancelInvoke("callForAttack");
		}
	}

	public virtual void shootFire()
	{
		// Fires only when the dot product is at least 0.9999, which means facing within about 0.8
		// degrees, and the cooldown has passed.
		if (direction >= 0.9999f && direction <= 1f && Time.time >= nextShot)
		{
			Instantiate(lazer_Pref, transform.position, Quaternion.identity);
			nextShot = Time.time + fireRate;
		}
	}

	public virtual void callRotate()
	{
		// One repeat at a time, and none for a dead enemy.
		if (!die && !IsInvoking("callForAttack"))
		{
			InvokeRepeating("callForAttack", 0.01f, 0.01f);
		}
	}

	public virtual void callForAttack()
	{
		Rotate();
		attack();
	}

	public virtual void callForDeath()
	{
		animation.Play("Daying_on_back");
	}

	public virtual void Dest()
	{
		Destroy(gameObject);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "bullet")
		{
			// The check comes before the increment, so hits one to three raise the count to 3 and
			// the fourth hit triggers death.
			if (bulletHit >= 3)
			{
				die = true;
				callForDeath();
				bulletHit = 0;
			}
			else
			{
				bulletHit++;
				Debug.Log("bulletHit" + bulletHit);
			}
		}
	}
}
