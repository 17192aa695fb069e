/*
 * Empty marker component; Sniper1 only scores hits on objects carrying it.
 */
using UnityEngine;

public class CollidableScript : MonoBehaviour {

}
