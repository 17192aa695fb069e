/*
 * Tags an object with a surface kind that impact handling matches against.
 */
using UnityEngine;

public class M_Surface : MonoBehaviour {
	public enum Surface {Water, Wood, Metal, Rock, Electrical, Blood, Zombie};
	public Surface surfaceProp = Surface.Rock;
}
