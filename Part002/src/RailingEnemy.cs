/*
 * Moves a target along its rail, from startPoint to endPoint and back, at speed units a second,
 * turning back at each end. It holds still while _stopRailing is set; DummyManager and Sniper1 stop
 * and resume it.
 */
using UnityEngine;

public class RailingEnemy : MonoBehaviour {

	public Vector3 startPoint;
	public Vector3 endPoint;
	public float speed = 1f;

	public bool _stopRailing = false;

	private bool toEnd = true;

	void Update ()
	{
		if(!_stopRailing)
		{
			Vector3 target = toEnd ? endPoint : startPoint;

			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

			if(transform.position == target)
				toEnd = !toEnd;
		}
	}
}
