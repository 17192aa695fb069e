/*
 * Engine stand-in: objects, components, behaviours and their messages. A destroyed object compares
 * equal to null and every object converts to bool, as in the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;
		string ownName = "";

		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		/// <summary>
		/// Here the id is the runtime's default hash code, and two objects can share one. Unity's
		/// GetInstanceID gives each live object its own id.
		/// </summary>
		public int GetInstanceID() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Takes effect at the end of the frame t seconds on; the earliest request wins.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
			Host.pendingDestroys.Add(obj);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// Here a child object, or a component on one, marks its whole root hierarchy to be
			// kept. Unity applies DontDestroyOnLoad only to root GameObjects, or to components on
			// them, and warns for anything else.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }
		static Object Instantiate(Object original, Vector3? position, Quaternion rotation = default(Quaternion))
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Cloner.Copy(source);
			copy.name = source.name + "(Clone)";
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			Cloner.Wake(copy);
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>The engine's old way to show or hide a component's object.</summary>
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

		/// <summary>Called when the object becomes active in the scene; engine parts keep their clocks here.</summary>
		internal virtual void Activated() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!value) Cloner.Disable(this);
				else if (gameObject != null && !gameObject.IsPrefab) Cloner.WakeOne(this);
			}
		}
		internal bool awoken, started, live;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Call { public string name; public float due, rate; }
		internal List<Call> invokes = new List<Call>();
		public void Invoke(string methodName, float time) { invokes.Add(new Call { name = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Call { name = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(c => c.name == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(c => c.name == methodName); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Finds messages by name, public or private, on the class or a base class.</summary>
	static class Messages
	{
		static Dictionary<(Type, string, bool, Type), MethodInfo> cache = new Dictionary<(Type, string, bool, Type), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, object arg, bool withArg)
		{
			var key = (type, name, withArg, arg == null ? null : arg.GetType());
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 && (!withArg || found == null)) found = m;
					if (p.Length == 1 && withArg && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) { found = m; break; }
				}
			return cache[key] = found;
		}
		/// <summary>Calls the message if the behaviour has it; an exception is logged and the frame goes on.</summary>
		internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Find(c.GetType(), name, arg, withArg);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeOwn = true, keepOnLoad, prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }
		public bool activeSelf { get { return activeOwn; } }
		public bool activeInHierarchy { get { return activeOwn && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeOwn == value) return;
			bool was = activeInHierarchy;
			activeOwn = value;
			if (was != activeInHierarchy && !IsPrefab) Cloner.Wake(this, was ? "OnDisable" : "OnEnable");
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		IEnumerable<Component> InChildren(Type type, bool all)
		{
			if (!all && !activeInHierarchy) yield break;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			foreach (Transform child in transform.children)
				foreach (Component c in child.gameObject.InChildren(type, all)) yield return c;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)InChildren(typeof(T), false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return InChildren(typeof(T), false).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>Adds what RequireComponent names, calls Awake, then OnEnable while the object is still active.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!IsPrefab) Cloner.WakeOne(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Messages.Call(c, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The name must match exactly here. Unity's GameObject.Find also reads a name containing
		/// '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// Any tag string is accepted here, and a tag no object carries gives null. Unity throws a
		/// UnityException for a tag that is not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			// Every primitive gets a BoxCollider here. Unity gives a Sphere a SphereCollider, a
			// Capsule a CapsuleCollider and a Plane a MeshCollider.
			go.AddComponent<BoxCollider>();
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Only world position and rotation are kept across the reparenting; localScale is
				// left as it was, so the world scale can change. Unity's parent setter also
				// adjusts localScale so that the world scale stays as close as it can.
				Vector3 p = position; Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		/// <summary>
		/// Only the names of direct children are compared here. Unity's Transform.Find also accepts
		/// a '/'-separated path that leads down through the children.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
