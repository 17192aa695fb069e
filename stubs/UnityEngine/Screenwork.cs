/*
 * Engine stand-in: cameras, things on screen (GUI textures and texts, renderers, meshes, the
 * immediate GUI), animation, audio and particles. Nothing is drawn or heard: each keeps the state
 * that the code, the host and the tests read, and clocks run on Time.time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, far = 1000, orthographicSize = 5;
		public bool orthographic;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		Vector3 Local(float vx, float vy, float depth)
		{
			float aspect = (float)Screen.width / Screen.height, sx = vx * 2 - 1, sy = vy * 2 - 1;
			if (orthographic) return new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, depth);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth;
			return new Vector3(sx * h * aspect, sy * h, depth);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return transform.position + transform.rotation * Local(p.x, p.y, p.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, orthographic ? 0 : 1));
			return orthographic ? new Ray(near, transform.forward) : new Ray(transform.position, near - transform.position);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public class Material : Object { }
	public class GUISkin : Object { }

	/// <summary>A screen rectangle centred on its transform's position and sized by its scale, both as fractions of the screen.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			return Math.Abs(screenPosition.x - p.x * Screen.width) <= s.x * Screen.width / 2
				&& Math.Abs(screenPosition.y - p.y * Screen.height) <= s.y * Screen.height / 2;
		}
	}
	public class GUIText : Behaviour { public string text = ""; }
	public class TextMesh : Component { public string text = ""; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
	}
	public class MeshFilter : Component
	{
		Mesh own;
		public Mesh mesh { get { return own ?? (own = new Mesh()); } set { own = value; } }
	}

	/// <summary>The immediate GUI: a button is true in the OnGUI call of a frame whose left press falls in it, y from the top.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static void Box(Rect position, string text, string style) { }
		public static bool Button(Rect position, string text)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1, start = -1;
		public WrapMode wrapMode;
	}

	/// <summary>A clip plays from Play until its length has passed, unless it loops.</summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { clip = clip, name = newName }); }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			if (s == null || s.start < 0 || s.start > Time.time) return false;
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return mode == WrapMode.Loop || (Time.time - s.start) * s.speed < s.clip.length;
		}
		public bool isPlaying { get { return states.Any(s => IsPlaying(s.name)); } }
		float End() { return states.Where(s => IsPlaying(s.name)).Select(s => s.start + s.clip.length / s.speed).DefaultIfEmpty(Time.time).Max(); }

		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (this[name] == null)
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states) s.start = -1;
			this[name].start = Time.time;
			return true;
		}
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Blend(string name, float fadeLength) { if (this[name] != null && !IsPlaying(name)) this[name].start = Time.time; }
		public void PlayQueued(string name)
		{
			float end = End();
			if (this[name] != null) this[name].start = end;
		}
		public void CrossFadeQueued(string name, float fadeLength) { PlayQueued(name); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays until Stop or until its clip's length has passed; lastOneShot tells the host what PlayOneShot played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public bool loop;
		float start = -1, end = -1;
		public bool isPlaying { get { return start >= 0 && Time.time >= start && (Time.time < end || loop); } }
		public void Play() { Play(0); }
		/// <summary>The delay is in samples at 44.1 kHz.</summary>
		public void Play(ulong delay)
		{
			start = Time.time + delay / 44100f;
			end = start + (clip == null ? 0 : clip.length);
		}
		public void Stop() { start = -1; }
		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
			if (!isPlaying) start = Time.time;
			end = Math.Max(end, Time.time + clip.length);
		}
	}

	/// <summary>Plays for its duration from when its object is enabled.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float start;
		internal override void Activated() { start = Time.time; }
		public bool isPlaying { get { return Time.time - start < duration; } }
	}
}
