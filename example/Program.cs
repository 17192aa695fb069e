/*
 * The game's start, doing the Unity player's and editor's part on the engine stand-in: it registers
 * the scenes, loads the one named by the first argument (MainMenuPlay by default; --android sets
 * the platform), then runs one frame for each line of standard input until Application.Quit or the
 * end of the input. The README's "Start" section lists the commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>Fingers on the screen: one that is down reports Stationary each frame until it ends.</summary>
	static SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();
	/// <summary>
	/// Mouse buttons pressed by click or rclick on the current input line; Main releases them after
	/// that line's frames.
	/// </summary>
	static List<string> clicks = new List<string>();
	/// <summary>
	/// Number of frames the current input line runs; Main resets it to 1 for every line, and the
	/// last wait on a line wins.
	/// </summary>
	static int frames;

	/// <summary>
	/// Returns 1 when the scene name is not registered, which Host.LoadScene reports with
	/// InvalidOperationException, and 0 when the input ends or the game quits.
	/// </summary>
	static int Main(string[] args)
	{
		// The invariant culture makes float.Parse and ToString use '.' as the decimal point on
		// every machine, so scripted values like 0.5 parse the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var scene = "MainMenuPlay";
		// Every argument other than --android replaces the scene name, so the last one wins.
		foreach (string a in args)
			if (a == "--android") Host.platform = RuntimePlatform.Android;
			else scene = a;
		Scenes.Register();
		try { Host.LoadScene(scene); }
		catch (InvalidOperationException) { Console.WriteLine("usage: example [MainMenuPlay|MainMenu|Game|Agent] [--android] < input"); return 1; }
		// Quit is checked before each read, so once Application.Quit is requested no further line
		// is read.
		for (string line; !Host.quitRequested && (line = Console.ReadLine()) != null;)
		{
			line = line.Trim();
			// Blank lines and lines starting with # run no commands and advance no frames.
			if (line == "" || line.StartsWith("#")) continue;
			frames = 1;
			// A failing command prints "? command: message" and the line's remaining commands
			// still run; reflection calls wrap errors, so the inner exception's message is shown
			// when there is one.
			foreach (string cmd in line.Split(';'))
				try { Run(cmd.Trim()); }
				catch (Exception e) { Console.WriteLine("? " + cmd.Trim() + ": " + (e.InnerException ?? e).Message); }
			// Example: "click 100 200; wait 3" runs 3 frames with Mouse0 held at (100, 200), then
			// one more frame with it released.
			for (int f = 0; f < frames; f++) Step();
			// A click lets go in a frame of its own, so that a following click is a new press.
			if (clicks.Count == 0) continue;
			foreach (string b in clicks) Input.Release(b);
			clicks.Clear();
			Step();
		}
		return 0;
	}

	/// <summary>
	/// Runs one engine frame with the current fingers, then ages them: ended or canceled fingers
	/// are dropped, and the rest become Stationary at the same position with a zero deltaPosition.
	/// </summary>
	static void Step()
	{
		// After a quit request, no frames run, not even the rest of a wait.
		if (Host.quitRequested) return;
		Input.SetTouches(fingers.Values.ToArray());
		Host.Step();
		foreach (Touch t in fingers.Values.ToArray())
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) fingers.Remove(t.fingerId);
			else fingers[t.fingerId] = new Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position };
	}

	/// <summary>
	/// w holds the words, rest is everything after the command word, and tail joins the words from
	/// the fourth on with single spaces.
	/// </summary>
	static void Run(string cmd)
	{
		var w = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = cmd.Substring(w[0].Length).Trim(), tail = string.Join(" ", w.Skip(3));
		Func<int, float> f = i => float.Parse(w[i]);
		switch (w[0])
		{
			case "hold": Input.Hold(rest); break;
			case "release": Input.Release(rest); break;
			// Every word between the command and the last is the axis name, so "axis Mouse X 2"
			// sets the axis "Mouse X" to 2.
			case "axis": Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), f(w.Length - 1)); break;
			case "click":
			case "rclick":
				// The button stays held through all of the line's frames; Main releases it
				// afterwards.
				Input.mousePosition = new Vector3(f(1), f(2), 0);
				clicks.Add(w[0] == "click" ? "Mouse0" : "Mouse1");
				Input.Hold(clicks[clicks.Count - 1]);
				break;
			case "touch":
				var id = int.Parse(w[1]);
				// The phase name is matched case-insensitively; deltaPosition is read only when
				// seven words are given and is zero otherwise.
				fingers[id] = new Touch { fingerId = id, phase = Enum.Parse<TouchPhase>(w[2], true), position = new Vector2(f(3), f(4)), deltaPosition = w.Length > 6 ? new Vector2(f(5), f(6)) : default };
				break;
			case "wait": frames = int.Parse(w[1]); break;
			case "screen": Host.screenWidth = int.Parse(w[1]); Host.screenHeight = int.Parse(w[2]); break;
			case "set": Set(Find(w[1]), w[2], tail); break;
			// Without a fourth word the message gets null; an integer argument is passed as an
			// int, and anything else as the text.
			case "send": Find(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(tail, out int n) ? n : tail); break;
			case "show":
				if (rest == "") Show();
				else ShowObject(Find(rest));
				break;
			// Main's catch prints this for any unrecognised command word.
			default: throw new Exception("unknown command");
		}
	}

	/// <summary>The scene's objects by name, inactive ones too, then what the scripts made.</summary>
	static GameObject Find(string name)
	{
		// Scene roots are searched first, in tree order, so inactive objects are found and the
		// first of several same-named objects wins.
		return Scenes.All().FirstOrDefault(g => g.name == name) ?? GameObject.Find(name) ?? throw new Exception("no object named " + name);
	}

	/// <summary>
	/// Components on go itself, inactive ones included, without its Transform.
	/// </summary>
	static Component[] Own(GameObject go) => go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go && !(c is Transform)).ToArray();
	/// <summary>
	/// A public field is preferred to a property of the same name; the result is null when neither
	/// exists.
	/// </summary>
	static MemberInfo Member(Type t, string name) => (MemberInfo)t.GetField(name) ?? t.GetProperty(name);
	static Type TypeOf(MemberInfo m) => m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
	static object Get(object o, MemberInfo m) => m is FieldInfo ? ((FieldInfo)m).GetValue(o) : ((PropertyInfo)m).GetValue(o);

	/// <summary>Sets a public field or property as the inspector would: [Component.]name[.name] value.</summary>
	static void Set(GameObject go, string path, string value)
	{
		// Example: "set Target05 RailingEnemy.speed 2" picks the RailingEnemy component by type
		// name and then sets its speed field.
		var p = path.Split('.');
		var comps = Own(go).Append(go.transform).ToArray();
		// When the first part names no component type, the target is the first component that has
		// a member with that name, with the Transform tried last, and the path starts at p[0].
		object target = comps.FirstOrDefault(c => c.GetType().Name == p[0]);
		var i = target == null ? 0 : 1;
		target = target ?? comps.First(c => Member(c.GetType(), p[0]) != null);
		// Walks the middle parts of the path through fields or properties to the object that owns
		// the last member.
		for (; i < p.Length - 1; i++) target = Get(target, Member(target.GetType(), p[i]));
		var m = Member(target.GetType(), p[p.Length - 1]);
		var type = TypeOf(m);
		// Vectors are given as comma-separated numbers, such as 1,2,3.
		var n = type == typeof(Vector3) || type == typeof(Vector2) ? value.Split(',').Select(float.Parse).ToArray() : null;
		var v = type == typeof(bool) ? bool.Parse(value) : type.IsEnum ? Enum.Parse(type, value, true) : type == typeof(string) ? value
			: type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : type == typeof(Vector2) ? new Vector2(n[0], n[1]) : Convert.ChangeType(float.Parse(value), type);
		if (m is FieldInfo) ((FieldInfo)m).SetValue(target, v);
		else ((PropertyInfo)m).SetValue(target, v);
	}

	static void Show()
	{
		var cam = Camera.main;
		// The first M_Agent_Regular is preferred, then M_AgentControl; "-" is printed when there
		// is neither, or no main camera.
		var player = (Component)UnityEngine.Object.FindObjectOfType(typeof(M_Agent_Regular)) ?? (Component)UnityEngine.Object.FindObjectOfType(typeof(M_AgentControl));
		Console.WriteLine("level " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00") + ", fov " + (cam ? Fmt(cam.fieldOfView) : "-") + ", player " + (player ? Fmt(player.transform.position) : "-"));
		foreach (GameObject g in Scenes.All())
		{
			var hidden = g.activeInHierarchy ? "" : " (hidden)";
			// GUIText and TextMesh are listed even when inactive, with a mark; a GUITexture is
			// listed only while it is enabled and active.
			if (g.GetComponent<GUIText>()) Console.WriteLine("  GUIText " + g.name + hidden + ": " + g.GetComponent<GUIText>().text);
			if (g.GetComponent<TextMesh>()) Console.WriteLine("  TextMesh " + g.name + hidden + ": " + g.GetComponent<TextMesh>().text);
			var t = g.GetComponent<GUITexture>();
			if (t && t.enabled && g.activeInHierarchy) Console.WriteLine("  GUITexture " + g.name + ": " + Fmt(t.texture));
		}
		var d = DataManager.getInstance();
		// The clock prints the two display fields as number:decimal, so 1 and 5.2 print as
		// "1:05.2".
		Console.WriteLine("  kills: enemies " + d.enemiesKilled + ", civilians " + d.friendliesKilled + "; clock " + d.vis_NumGameTimer + ":" + d.vis_DecGameTimer.ToString("00.0") + (Screen.lockCursor ? ", cursor locked" : ""));
	}

	static void ShowObject(GameObject go)
	{
		var t = go.transform;
		Console.WriteLine(go.name + (go.activeInHierarchy ? "" : " (inactive)") + ", tag " + go.tag + ", position " + Fmt(t.position) + ", rotation " + Fmt(t.eulerAngles) + ", scale " + Fmt(t.localScale)
			+ (t.parent ? ", parent " + t.parent.name : "") + (t.childCount > 0 ? ", children " + Fmt(t.Cast<Transform>().Select(c => c.name)) : ""));
		foreach (Component c in Own(go))
		{
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				if (!f.IsLiteral) Print("    " + f.Name, f.GetValue(c), 0);
			// Only properties declared on the component's own class are printed, not inherited
			// ones, and indexers are skipped.
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (p.CanRead && p.GetIndexParameters().Length == 0) Print("    " + p.Name, p.GetValue(c), 0);
			// Lists which of every clip name ever registered this Animation is currently playing.
			if (c is Animation) Console.WriteLine("    playing: " + string.Join(", ", Scenes.clipNames.Where(((Animation)c).IsPlaying)));
		}
	}

	/// <summary>Prints a value, opening the inspector's nested classes and structs two levels deep.</summary>
	static void Print(string name, object v, int depth)
	{
		// Leaves, such as null, text, collections, delegates, primitives, enums, UnityEngine
		// structs other than LayerMask, components and named engine objects, print whole. Anything
		// else opens its public fields, down to depth 2, so a component field motor prints
		// motor.movement.gravity.
		var t = v?.GetType();
		if (t == null || depth > 1 || v is string || v is IEnumerable || v is Delegate || t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine" && t.IsValueType && t != typeof(LayerMask)
			|| v is UnityEngine.Object && (((UnityEngine.Object)v).name != "" || v is Component))
			Console.WriteLine(name + " = " + Fmt(v));
		else
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) Print(name + "." + f.Name, f.GetValue(v), depth + 1);
	}

	static string Fmt(object v)
	{
		// Destroyed or missing engine objects test false and print as "null".
		if (v is UnityEngine.Object) return (UnityEngine.Object)v ? ((UnityEngine.Object)v).name : "null";
		// Floats print with at most three decimals, so 1.23456 prints as 1.235.
		if (v is float) return ((float)v).ToString("0.###");
		if (v is Vector3 p) return "(" + Fmt(p.x) + ", " + Fmt(p.y) + ", " + Fmt(p.z) + ")";
		if (v is Vector2 q) return "(" + Fmt(q.x) + ", " + Fmt(q.y) + ")";
		if (v is Quaternion r) return Fmt(r.eulerAngles);
		if (v is Delegate) return ((Delegate)v).Method.Name;
		if (v == null || v is string || !(v is IEnumerable)) return v?.ToString() ?? "null";
		var items = ((IEnumerable)v).Cast<object>().ToList();
		// Collections show their first 8 items and then the total, so the 55 gallery slots end
		// with ", ... (55)".
		return "[" + string.Join(", ", items.Take(8).Select(Fmt)) + (items.Count > 8 ? ", ... (" + items.Count + ")" : "") + "]";
	}
}
