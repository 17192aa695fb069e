/*
 * Keeps a fixed ring of pre-made particle objects. Each hit moves the next one in turn to the hit
 * point and reactivates it.
 */
using UnityEngine;

public class M_ParticleDamage : MonoBehaviour {
	
	public GameObject		particle;
	private GameObject[]	particles;
	private int				counter;
	public int				count = 3;
	// Use this for initialization
	void Start () {
		particles = new GameObject[count];
		for (int i = 0; i < particles.Length; i++) {
			particles[i] = (GameObject)Instantiate(particle);
			particles[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void ParticleDamage(RaycastHit hitInfo){
		// Wraps the index, so with count 3 the slots go 0, 1, 2, 0 and the oldest effect is the
		// one reused.
		if (counter >= count) {
			counter = 0;
		}
		// A slot that is still active is switched off first, so turning it back on counts as a
		// fresh enable.
		if (particles[counter].activeSelf) {
			particles[counter].SetActive(false);
		}
		particles[counter].transform.position = hitInfo.point;
		particles[counter].transform.rotation = Quaternion.LookRotation(hitInfo.normal);
		particles[counter].SetActive(true);
		counter++;	
	}
}
