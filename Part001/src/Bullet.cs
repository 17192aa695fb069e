/*
 * Moves a spawned bullet to the point hit by the main camera's center ray. When it strikes an
 * enemy tag, it alerts each listed enemy within frndrange of the struck one through callRotate.
 * Start fills Enemy from objects named Enemy1 to Enemy21, and the collision handler uses Enemy
 * both to map a tag index to an object and to measure distances.
 */
using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
	public int speed;

	public float nextShot;

	public GameObject explossion;

	public int range;

	public object contact;

	public GameObject[] Enemy;

	public string[] Etag;

	public float frndDistance;

	public float frndrange;

	[NonSerialized]
	public static bool hit;

	public Bullet()
	{
		speed = 2;
		nextShot = 0.1f;
		range = 1000;
		Etag = new string[2] { "enemy1", "enemy2" };
		frndrange = 30f;
	}

	public virtual void Start()
	{
		RaycastHit hitInfo;
		Vector3 startPos = transform.position;
		// With nothing hit within range, the bullet flies to the ray's far end.
		contact = Camera.main.transform.position + Camera.main.transform.forward * range;
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hitInfo, range))
		{
			contact = hitInfo.point;
			Debug.DrawLine(startPos, (Vector3)contact, Color.yellow);
		}
		for (int i = 0; i < 21; i++)
		{
			if (GameObject.Find("Enemy" + (i + 1)) != null)
			{
				Enemy[i] = GameObject.Find("Enemy" + (i + 1));
			}
		}
	}

	public virtual void Update()
	{
		// Vector3.Lerp clamps t to 1, so with speed 2 the bullet lands on contact in its first
		// frame.
		transform.position = Vector3.Lerp(transform.position, (Vector3)contact, speed);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "ground")
		{
			Destroy(gameObject);
		}
		GameObject hitObject = null;
		for (int i = 0; i < Etag.Length; i++)
		{
			if (collision.gameObject.tag == Etag[i])
			{
				// Destroy takes effect at the end of the frame, so the alert loop below still
				// runs.
				Destroy(gameObject);
				hitObject = Enemy[i];
				Debug.Log("hitedObject" + hitObject);
			}
		}
		if (hitObject == null)
		{
			return;
		}
		for (int j = 0; j < Enemy.Length; j++)
		{
			// A slot whose enemy was not found, or is gone, is passed over.
			if (Enemy[j] == null)
			{
				continue;
			}
			frndDistance = Vector3.Distance(hitObject.transform.position, Enemy[j].transform.position);
			// The test is strictly closer than frndrange. A comrade 25 units away is alerted and
			// one at 30 is not, while the struck enemy, at distance zero, is alerted too.
			if (frndDistance < frndrange)
			{
				GameObject.Find("Enemy" + (j + 1)).SendMessage("callRotate");
				hit = true;
				Debug.Log("Send");
			}
		}
	}

	public virtual void startexplosion()
	{
		Instantiate(explossion, transform.position, transform.rotation);
	}
}
