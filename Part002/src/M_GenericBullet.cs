/*
 * Base bullet whose Shoot does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class M_GenericBullet : MonoBehaviour {
	public virtual void Shoot(){}
}
