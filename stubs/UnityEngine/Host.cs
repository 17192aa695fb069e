/*
 * Engine stand-in: the part the player and editor play. The host builds objects, keeps prefabs out
 * of the scene, registers scenes by name, sets the platform, the screen and the next frame's input
 * (see Input), steps frames and resets everything between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroys = new List<Object>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static string pendingLevel;

		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int screenWidth = 1920, screenHeight = 1080;
		/// <summary>The unscaled length of one frame.</summary>
		public static float deltaTime = 1f / 60f;
		/// <summary>Set by Application.Quit; the host stops when it sees it.</summary>
		public static bool quitRequested;

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsPrefab).ToArray(); }
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}

		/// <summary>An object kept out of the scene: it gets no messages, and its copies are live scene objects.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Builds a registered scene now, as the player does with its first scene.</summary>
		public static void LoadScene(string name)
		{
			Application.loadedLevelName = name;
			scenes.First(s => s.Key == name).Value();
		}

		public static void Step(int frames = 1)
		{
			for (int f = 0; f < frames && !quitRequested; f++) Frame();
		}

		static void Frame()
		{
			Input.BeginFrame();
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts();
			Send("FixedUpdate");
			Physics.Pass();
			Starts();
			Send("Update");
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				foreach (MonoBehaviour.Call c in m.invokes.ToArray())
					if (c.due <= Time.time && m.invokes.Contains(c) && !m.destroyed)
					{
						if (c.rate < 0) m.invokes.Remove(c); else c.due += c.rate;
						Messages.Call(m, c.name);
					}
			Send("LateUpdate");
			Send("OnGUI");
			Input.EndFrame();
			foreach (Object o in pendingDestroys.ToArray())
				if (o.destroyAt <= Time.time) { pendingDestroys.Remove(o); Cloner.DestroyNow(o); }
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && !go.transform.root.gameObject.keepOnLoad && !go.prefab && go.transform.parent == null) Cloner.DestroyNow(go);
				LoadScene(level);
				int index = scenes.FindIndex(s => s.Key == level);
				foreach (MonoBehaviour m in Live<MonoBehaviour>()) Messages.Call(m, "OnLevelWasLoaded", index, true);
			}
		}

		static void Starts()
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (m.enabled && m.awoken && !m.started && !m.destroyed && m.gameObject.activeInHierarchy)
				{
					m.started = true;
					Messages.Call(m, "Start");
				}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (m.enabled && m.started && !m.destroyed && m.gameObject.activeInHierarchy) Messages.Call(m, message);
		}

		/// <summary>Destroys every object, running the scripts' own clean-up, and sets everything back.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Cloner.DestroyNow(go);
			objects.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			pendingLevel = null;
			quitRequested = false;
			platform = RuntimePlatform.WindowsPlayer;
			screenWidth = 1920; screenHeight = 1080;
			deltaTime = 1f / 60f;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Screen.lockCursor = false;
			PlayerPrefs.values.Clear();
			Physics.touching.Clear();
			Application.loadedLevelName = "";
			Input.Reset();
		}
	}

	/// <summary>Copies objects for Instantiate, wakes them, and destroys them.</summary>
	static class Cloner
	{
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Shell(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, typeof(Component));
			return copy;
		}

		static GameObject Shell(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeOwn = source.activeOwn };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = go;
					if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
					go.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = Shell(child.gameObject, map);
				cc.transform.parentT = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static readonly object Keep = new object();

		static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied here, private ones included, except
					// [NonSerialized] fields and delegates. Unity's Instantiate copies only
					// serialized fields, so in Unity a private field without [SerializeField]
					// keeps the value its initializer gives it.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = Clone(f.GetValue(from), map);
					if (v != Keep) f.SetValue(to, v);
				}
		}

		static object Clone(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object || v is string || v is Delegate) return v;
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Clone(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Clone(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object n = Activator.CreateInstance(t, true);
				map[v] = n;
				CopyFields(v, n, map, typeof(object));
				return n;
			}
			return Keep;
		}

		/// <summary>Awakes and enables what has just become active below go, or disables it.</summary>
		internal static void Wake(GameObject go, string message = "OnEnable")
		{
			if (message == "OnEnable" && !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (message == "OnEnable") WakeOne(c);
				else if (c is Behaviour) Disable((Behaviour)c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Wake(child.gameObject, message);
		}

		internal static void WakeOne(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			c.Activated();
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake");
				if (!c.gameObject.activeInHierarchy) return;
			}
			if (b.enabled) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.live) return;
			b.live = true;
			Messages.Call(b, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Messages.Call(b, "OnDisable");
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				End(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) End(c);
			go.destroyed = true;
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			Host.objects.Remove(go);
		}

		static void End(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				Disable(b);
				if (b.awoken) Messages.Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}
	}
}
