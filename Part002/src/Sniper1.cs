/*
 * Handles the player's shot. A press on the on-screen fire button casts a ray from the main
 * camera, and what it hits decides the outcome. An enemy or hostage hit raises the matching
 * DataManager count and sets the target's isShot flag so its own script plays the knock-down. The
 * hit also halts any rail movement and strips the CollidableScript so the target cannot score
 * again. Surfaces tagged Untagged get a bullet-hole object. Audio follows the PlayerPrefs key ON,
 * and Escape on Android returns to the menu scene.
 */
using UnityEngine;


public class Sniper1 : MonoBehaviour {

	public AudioClip gunFire;
	public GameObject untagged;

	public GUITexture fire;

	void Start ()
	{
		// Restores normal time flow on scene load, in case it was left at another scale.
		Time.timeScale = 1f;

		// ON at 0 plays the attached clip and 1 stops it; an absent key reads as 0, and any other
		// value leaves the audio as the scene set it.
		if (PlayerPrefs.GetInt ("ON") == 0)
			audio.Play ();
		else if (PlayerPrefs.GetInt ("ON") == 1)
			audio.Stop ();
	}

	void Update ()
	{

		// Fires only when the left click lands inside the fire GUITexture's screen rectangle.
		if (Input.GetMouseButtonDown (0) && fire.HitTest (Input.mousePosition)) {
			fireOneBullet ();
			}

		// Current test to allow quick switch from game to main menu in Android

		if (Application.platform == RuntimePlatform.Android) {
			if(Input.GetKey(KeyCode.Escape)){
				Application.LoadLevel("MainMenuPlay");
			}
		}

	}

	void fireOneBullet ()
	{//Play our gun shot sound as a one shot - no interuptions
	
		if (PlayerPrefs.GetInt ("ON") == 0)	
		audio.PlayOneShot (gunFire);

		RaycastHit hit; 

		// Hits beyond 7000 units along the camera's forward direction are ignored and nothing else
		// happens.
		if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out hit, 7000)) {//If our raycast hits anything...

			Vector3 hitPoint = hit.point; //store where it hit us
		
			Quaternion desiredRotation = Quaternion.FromToRotation (Vector3.up, hit.normal); //store the hit angle

			CollidableScript collidable = hit.collider.gameObject.GetComponent<CollidableScript>(); // Ensure object has a collidable script attached

			if(collidable) // Have to ensure an animation only occurs on the intended objects
			{
				if (hit.collider.gameObject.GetComponent<EnemyScript>()) //Lock on to an object (rather than collidable tags) and use it's script to determine animation played
				{

					DataManager.getInstance().enemiesKilled++; //Increment enemies killed

					hit.collider.gameObject.GetComponent<EnemyScript>().isShot = true; // want this script to play an animation only when hit by Raycast
						
					// Later raycasts on this object fail the collidable check, so each target is
					// counted once.
					Destroy(hit.collider.gameObject.GetComponent<CollidableScript>()); // To ensure it doe not register as a hit on an already hit dummy/enemy
				}
				else if(hit.collider.gameObject.GetComponent<HostageScript>())
				{
					hit.collider.gameObject.GetComponent<HostageScript>().isShot = true;

					DataManager.getInstance().friendliesKilled++; //Increment friendlies killed

					Destroy(hit.collider.gameObject.GetComponent<CollidableScript>()); // To ensure it doe not register as a hit on an already hit dummy/enemy

				}

				// Runs for any collidable railing object, so a shot stops its movement even if it
				// is neither enemy nor hostage.
				if(hit.collider.gameObject.GetComponent<RailingEnemy>())
				{
					hit.collider.gameObject.GetComponent<RailingEnemy>()._stopRailing = true;
				}
			}

			if(hit.transform.tag == "Untagged")
			{
				GameObject clone = Instantiate(untagged, hitPoint, desiredRotation) as GameObject;
				// Parenting keeps the hole on the surface when the object moves or falls.
				clone.transform.parent = hit.transform; //Connect the bullet hole to the impacted object
			}



		}
	
	}
}
