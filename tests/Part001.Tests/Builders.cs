// Builds part 001's objects as the scene holds them.
using System;
using System.IO;
using UnityEngine;

static class B
{
	public static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	public static GameObject Go(string name, Vector3 at, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = at;
		return g;
	}

	public static GameObject Box(string name, Vector3 at, string tag = "Untagged", float size = 2)
	{
		GameObject g = Go(name, at, tag);
		g.AddComponent<BoxCollider>().size = Vector3.one * size;
		return g;
	}

	public static Animation Anim(GameObject g)
	{
		Animation a = g.AddComponent<Animation>();
		foreach (string n in new[] { "Idle", "Walking", "Fire_standing", "Daying_on_back" }) a.AddClip(new AnimationClip(n, 1), n);
		return a;
	}

	/// <summary>The player at the origin, its main camera looking along +z and its gun, whose bullet knows foes enemies.</summary>
	public static Transform Rig(int foes = 2)
	{
		Go("Player", Vector3.zero, "Player");
		GameObject cam = Go("Camera", Vector3.zero, "MainCamera");
		cam.AddComponent<Camera>();
		GameObject shot = Host.Prefab("bullet");
		shot.tag = "bullet";
		shot.AddComponent<BoxCollider>();
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<Bullet>().Enemy = new GameObject[foes];
		FireGun gun = new GameObject("Gun").AddComponent<FireGun>();
		gun.bulletfire = shot;
		gun.nextShot = gun.fireRate = 0;
		return cam.transform;
	}

	/// <summary>One frame with Fire1 held: the gun spawns a bullet, which aims next frame and strikes the frame after.</summary>
	public static void Fire()
	{
		Input.Hold("Fire1");
		Host.Step();
		Input.Release("Fire1");
	}

	/// <summary>An enemy tagged by its lower-case name, its walk point where it stands.</summary>
	public static Enemy Foe(string name, Vector3 at)
	{
		GameObject g = Box(name, at, name.ToLower());
		Anim(g);
		Enemy e = g.AddComponent<Enemy>();
		e.point = Go(name + " point", at);
		e.lazer_Pref = Host.Prefab("lazer");
		return e;
	}

	public static StringWriter Out()
	{
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		return w;
	}
}
