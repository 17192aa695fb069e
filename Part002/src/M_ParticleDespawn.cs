/*
 * Hides its object once the attached ParticleSystem stops playing; an object without one stays
 * active.
 */
using UnityEngine;

public class M_ParticleDespawn : MonoBehaviour {
	private ParticleSystem particleSys;
	// Use this for initialization
	void Awake () {
		particleSys = particleSystem;
	}
	
	// Update is called once per frame
	void Update () {
		if (particleSys != null) {
			if (!particleSys.isPlaying) {
				gameObject.SetActive(false);
			}
		}
	}
}
