/*
 * Pins this object to a viewport point, given as screen fractions, at a set distance from the
 * camera, and does so in the editor too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class J_OrganizeOnScreen : MonoBehaviour {
	public float 	xPercent;
	public float	yPercent;
	public float	length;
	public Camera	cam;
	
	private Transform 	tran;
	private float 		scrnX, scrnY;
	void Awake () {
		tran = transform;
		scrnX = 0;
		scrnY = 0;
	}
	void Update () {
		if (cam != null) {
			// Repositions only when the screen size changes; the zeroed cache forces the first
			// placement.
			if (scrnX != Screen.width || scrnY != Screen.height) {
				tran.position = cam.ViewportToWorldPoint(new Vector3(xPercent, yPercent, length));
				scrnX = Screen.width;
				scrnY = Screen.height;
			}
		}
	}
}
