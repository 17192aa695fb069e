/*
 * Engine stand-in: time, input (which the host sets for the next frame), the screen, the
 * application, stored preferences, the log, and the Android bridge that makes plug-in stand-ins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static bool lockCursor;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum KeyCode { None, Escape, Space, Return, C }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	/// <summary>
	/// Buttons, keys (by KeyCode name) and mouse buttons ("Mouse0"...) held, axes, the mouse
	/// position and the touches are set by the host with Hold, Release, SetAxis, mousePosition and
	/// SetTouches; a press or a release counts for one frame, and touches for the next frame only.
	/// </summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), next = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] nextTouches = new Touch[0];
		public static Vector3 mousePosition;
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static void Hold(string name) { next.Add(name); }
		public static void Release(string name) { next.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouches(params Touch[] t) { nextTouches = t; }

		internal static void BeginFrame()
		{
			before = held;
			held = new HashSet<string>(next);
			touches = nextTouches;
			nextTouches = new Touch[0];
		}
		internal static void EndFrame() { touches = new Touch[0]; }
		internal static void Reset()
		{
			held.Clear(); before.Clear(); next.Clear(); axes.Clear();
			nextTouches = touches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !before.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && before.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetMouseButton(int button) { return GetButton("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return GetButtonDown("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return GetButtonUp("Mouse" + button); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>At the end of the frame the other scene objects go and the named scene is built.</summary>
		public static void LoadLevel(string name)
		{
			Host.pendingLevel = name;
			Console.WriteLine("LoadLevel " + name);
		}
		public static void Quit()
		{
			Host.quitRequested = true;
			Console.WriteLine("Application.Quit");
		}
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine(e); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Makes the stand-in whose full C# name is the Java class name, from the assembly named after its package.</summary>
	public class AndroidJavaObject
	{
		object target;
		public AndroidJavaObject(string className, params object[] args)
		{
			Type t = Type.GetType(className + ", " + className.Substring(0, className.LastIndexOf('.')), true);
			target = Activator.CreateInstance(t, args);
		}
		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			return (T)target.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(target, args);
		}
	}
}
