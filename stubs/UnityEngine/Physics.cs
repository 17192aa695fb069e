/*
 * Engine stand-in: colliders as axis-aligned boxes, raycasts and sphere casts, the character
 * controller's blocked moves, rigidbodies, wheels, and the collision and trigger messages of each
 * physics pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Stands in for the engine's physics, with every collider treated as an axis-aligned box built
	/// from its centre and extents. Move, Raycast and SphereCast only test enabled colliders that
	/// are not triggers or wheels, and SphereCast grows each box by the radius rather than sweeping
	/// a sphere. Pass moves bodies and wheels by Time.deltaTime, then compares overlapping pairs
	/// with touching to send enter and exit messages.
	/// </summary>
	public class Collider : Component
	{
		static int ids;
		[NonSerialized] internal int id = ++ids;
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal Vector3 Min { get { return Center - Extents; } }
		internal Vector3 Max { get { return Center + Extents; } }
		internal bool Contains(Vector3 p, Vector3 grow)
		{
			Vector3 a = Min - grow, b = Max + grow;
			return p.x > a.x && p.x < b.x && p.y > a.y && p.y < b.y && p.z > a.z && p.z < b.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Extents
		{
			get
			{
				Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
			}
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Vector3 Center { get { return transform.position + center; } }
		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

		/// <summary>Moves along x, z, then y, stopping at the face of any solid collider in the way.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position, pos = start, e = Extents;
			Collider[] others = Physics.Solids().Where(c => c.gameObject != gameObject && !Physics.Overlap(Min, Max, c, 1e-4f)).ToArray();
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			CollisionFlags flags = CollisionFlags.None;
			foreach (int axis in new[] { 0, 2, 1 })
			{
				float d = motion[axis];
				if (d == 0) continue;
				Vector3 step = pos;
				Set(ref step, axis, step[axis] + d);
				foreach (Collider c in others)
				{
					Vector3 centre = step + center;
					if (!Physics.Overlap(centre - e, centre + e, c, 1e-4f)) continue;
					Set(ref step, axis, d > 0 ? c.Min[axis] - e[axis] - center[axis] : c.Max[axis] + e[axis] - center[axis]);
					Vector3 normal = Vector3.zero;
					Set(ref normal, axis, d > 0 ? -1 : 1);
					flags |= axis != 1 ? CollisionFlags.Sides : d > 0 ? CollisionFlags.Above : CollisionFlags.Below;
					hits.Add(new ControllerColliderHit { controller = this, collider = c, normal = normal, point = step + center - Vector3.Scale(normal, e), moveDirection = motion.normalized, moveLength = motion.magnitude });
				}
				pos = step;
			}
			transform.position = pos;
			velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (ControllerColliderHit hit in hits)
				gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		static void Set(ref Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		/// <summary>
		/// Unlike Unity, whose default force mode spreads the force over the physics step and whose
		/// position adds spin, this adds force / mass straight to velocity and ignores position.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force / mass; }
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float rpm { get; private set; }
		/// <summary>
		/// Unlike Unity's wheel simulation, rpm only grows by motorTorque times the step, with no
		/// load, braking or ground contact.
		/// </summary>
		internal void Turn(float dt) { rpm += motorTorque * dt; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Solids()
		{
			return Host.Live<Collider>().Where(c => c.enabled && !c.isTrigger && !(c is WheelCollider));
		}

		internal static bool Overlap(Vector3 min, Vector3 max, Collider c, float skin)
		{
			Vector3 a = c.Min, b = c.Max;
			return min.x < b.x - skin && max.x > a.x + skin && min.y < b.y - skin && max.y > a.y + skin && min.z < b.z - skin && max.z > a.z + skin;
		}

		/// <summary>Where the ray enters the grown box, or -1; a box that holds the start point is not hit.</summary>
		static float Enter(Ray ray, Collider c, float grow)
		{
			if (c.Contains(ray.origin, Vector3.zero)) return -1;
			Vector3 g = new Vector3(grow, grow, grow), a = c.Min - g, b = c.Max + g;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < a[i] || o > b[i]) return -1;
					continue;
				}
				float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return far < near || far <= 1e-4f ? -1 : Math.Max(near, 0);
		}

		static bool Cast(Ray ray, out RaycastHit hit, float distance, int layerMask, float radius)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Solids())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = Enter(ray, c, radius);
				if (t < 0 || t > best) continue;
				best = t;
				Vector3 p = ray.GetPoint(t), centre = c.Center, e = c.Extents, n = Vector3.zero;
				float most = -1;
				for (int i = 0; i < 3; i++)
				{
					float side = (p[i] - centre[i]) / Math.Max(e[i] + radius, 1e-6f);
					if (Math.Abs(side) > most)
					{
						most = Math.Abs(side);
						n = new Vector3(i == 0 ? Math.Sign(side) : 0, i == 1 ? Math.Sign(side) : 0, i == 2 ? Math.Sign(side) : 0);
					}
				}
				hit = new RaycastHit { point = p, normal = n, distance = t, collider = c };
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, out hitInfo, distance, layerMask, 0);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(origin, direction), out hitInfo, distance, layerMask, 0);
		}
		public static bool SphereCast(Ray ray, float radius, float distance)
		{
			RaycastHit hit;
			return Cast(ray, out hit, distance, DefaultRaycastLayers, radius);
		}

		/// <summary>Moves bodies and wheels, then sends the messages of contacts that begin or end.</summary>
		internal static void Pass()
		{
			foreach (Rigidbody body in Host.Live<Rigidbody>())
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
			foreach (WheelCollider wheel in Host.Live<WheelCollider>()) wheel.Turn(Time.deltaTime);
			Collider[] all = Host.Live<Collider>().Where(c => c.enabled && !(c is WheelCollider)).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !Overlap(a.Min, a.Max, b, -1e-4f)) continue;
					var pair = a.id < b.id ? (a, b) : (b, a);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// Trigger messages are sent here even when neither collider has a rigidbody,
					// which Unity requires.
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			// Only trigger exits are sent: unlike Unity, no OnCollisionExit or stay messages are
			// sent.
			foreach (var pair in touching)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger) && !pair.Item1.destroyed && !pair.Item2.destroyed)
				{
					pair.Item1.gameObject.SendMessage("OnTriggerExit", pair.Item2, SendMessageOptions.DontRequireReceiver);
					pair.Item2.gameObject.SendMessage("OnTriggerExit", pair.Item1, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}
	}
}
