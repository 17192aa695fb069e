/*
 * Moves a missile to the main camera's ray hit point. On hitting one of the tags enemy1 to enemy5,
 * it sends callRotate to each listed enemy within the 100-unit frndrange of the struck one.
 * Hitting terrain removes the missile and spawns an explosion.
 */
using System;
using UnityEngine;

[Serializable]
public class missile : MonoBehaviour
{
	public float speed;

	public GameObject explossion;

	public int range;

	public object contact;

	public GameObject[] enemy;

	public string[] Etag;

	public float frndDistance;

	public float frndrange;

	public missile()
	{
		speed = 1f;
		range = 1000;
		Etag = new string[5] { "enemy1", "enemy2", "enemy3", "enemy4", "enemy5" };
		frndrange = 100f;
	}

	public virtual void Start()
	{
		RaycastHit hitInfo;
		Vector3 startPos = transform.position;
		// With nothing hit within range, the missile flies to the ray's far end.
		contact = Camera.main.transform.position + Camera.main.transform.forward * range;
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hitInfo, range))
		{
			contact = hitInfo.point;
			Debug.DrawLine(startPos, (Vector3)contact, Color.yellow);
		}
		for (int i = 0; i < 5; i++)
		{
			// Slot i holds the object named enemy(i+1), which matches tag Etag[i] in the collision
			// handler.
			enemy[i] = GameObject.Find("enemy" + (i + 1));
		}
	}

	public virtual void Update()
	{
		transform.position = Vector3.Lerp(transform.position, (Vector3)contact, speed);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "terrain")
		{
			// Destroy is deferred to the end of the frame, so startexplosion still spawns at the
			// missile's current position.
			Destroy(gameObject);
			startexplosion();
		}
		GameObject hitObject = null;
		for (int i = 0; i < enemy.Length; i++)
		{
			if (collision.gameObject.tag == Etag[i])
			{
				Destroy(gameObject);
				hitObject = enemy[i];
				Debug.Log("hitedObject" + hitObject);
			}
		}
		if (hitObject == null)
		{
			return;
		}
		for (int j = 0; j < enemy.Length; j++)
		{
			// A slot whose enemy was not found, or is gone, is passed over.
			if (enemy[j] == null)
			{
				continue;
			}
			frndDistance = Vector3.Distance(hitObject.transform.position, enemy[j].transform.position);
			Debug.Log("distance" + frndDistance);
			// With frndrange 100, an enemy 80 units from the struck one is alerted.
			if (frndDistance < frndrange)
			{
				GameObject.Find("enemy" + (j + 1)).SendMessage("callRotate");
			}
		}
	}

	public virtual void startexplosion()
	{
		Instantiate(explossion, transform.position, transform.rotation);
	}
}
