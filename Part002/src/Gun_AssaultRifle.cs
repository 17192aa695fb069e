/*
 * Declares an assault rifle that adds no members to what it inherits from FPS_Gun.
 */
using UnityEngine;

public class Gun_AssaultRifle : FPS_Gun {
}
