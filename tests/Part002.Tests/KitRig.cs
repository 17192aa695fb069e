// Builders for the first-person kit tests: objects wired as the inspector would hold them.
using System.Collections.Generic;
using UnityEngine;

static class KitRig
{
	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		// A null parent leaves the object at the scene root.
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// The 10-second default is long enough for clips not to end during short tests.
	/// </summary>
	public static AnimationClip Clip(string name, float length = 10) { return new AnimationClip(name, length); }

	public static void Sway(O_Spring.SimpleSpring s, Transform on)
	{
		s.trans = Obj("Sway", on).transform;
		// The sway transform and the target's parent are siblings under on, and the target sits
		// one level lower so it can move separately.
		s.targetParentTrans = Obj("TP", on).transform;
		s.targetTrans = Obj("T", s.targetParentTrans).transform;
	}

	public static M_RegularCamera RCam(Transform on)
	{
		M_RegularCamera c = on.gameObject.AddComponent<M_RegularCamera>();
		Sway(c.simpleSpring, on);
		return c;
	}

	public static M_RegularGun RGun(Transform parent)
	{
		GameObject g = Obj("Gun", parent);
		Animation an = g.AddComponent<Animation>();
		M_RegularGun r = g.AddComponent<M_RegularGun>();
		M_RegularGun.O_WeaponAnimation w = r.weaponAnimationObj;
		// Movement and weapon clips share the gun's own Animation.
		w.movementAnimObj = w.weaponAnimObj = an;
		w.parentTargetTrans = g.transform;
		// Out is 0.5 s, which sets how long a weapon switch takes.
		w.w_Idle = Clip("Idle"); w.w_Move = Clip("Move"); w.w_Fire = Clip("Fire"); w.w_MoveOut = Clip("Out", .5f);
		// Fire rate 0 lets the gun fire on every step the fire input is held.
		r.weaponInfo.fireRate = 0;
		r.simpleSpring.trans = g.transform;
		return r;
	}

	/// <summary>An orthographic GUI camera whose world x, y equal screen pixels; pads sit in front of it.</summary>
	public static Camera GuiCam()
	{
		Camera c = Obj("GuiCam").AddComponent<Camera>();
		c.orthographic = true;
		// A half-height of 540 spans 1080 pixels, and the camera is centred on (960, 540).
		c.orthographicSize = 540;
		c.transform.position = new Vector3(960, 540, -5000);
		return c;
	}

	public static Collider Pad(float x, float y, Transform parent = null)
	{
		GameObject p = GameObject.CreatePrimitive(PrimitiveType.Cube);
		p.transform.parent = parent;
		// Pads sit at z -4900, 100 in front of the GUI camera, and scaling to 100 makes each pad
		// 100 pixels square.
		p.transform.position = new Vector3(x, y, -4900);
		p.transform.localScale = Vector3.one * 100;
		return p.collider;
	}

	public static void Ground()
	{
		GameObject g = Obj("Ground");
		g.transform.position = new Vector3(0, -1.5f, 0);
		// The ground's top face is at y -1.
		g.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
	}

	public static Touch T(int id, TouchPhase ph, float x, float y, float dx = 0)
	{
		// dx sets only the horizontal drag, as the look tests use.
		return new Touch { fingerId = id, phase = ph, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0) };
	}

	/// <summary>The all-in-one agent on the ground: camera, two guns, crouch, and its GUI pads.</summary>
	public static M_AgentControl AllInOne()
	{
		Ground();
		GameObject root = Obj("Player");
		// The root stays inactive while it is wired, so its scripts wake with every field set.
		root.SetActive(false);
		M_AgentControl a = root.AddComponent<M_AgentControl>();
		GameObject main = Obj("Main", root.transform);
		// Main is raised 0.5 and holds the camera that crouching lowers.
		main.transform.localPosition = new Vector3(0, .5f, 0);
		a.camObj = Obj("Cam", main.transform).transform;
		RCam(a.camObj); RGun(a.camObj); RGun(a.camObj);
		M_CrouchControl cr = Obj("Crouch", root.transform).AddComponent<M_CrouchControl>();
		// The CharacterController is read from the root after M_AgentControl has been added there.
		cr.playerObj = root.transform; cr.mainObj = main.transform; cr.contr = root.GetComponent<CharacterController>();
		a.guiCam = GuiCam();
		a.dPad = Pad(100, 100); a.fireBtn = Pad(1800, 100); a.crouchBtn = Pad(1800, 400);
		a.jumpBtn = Pad(1600, 100); a.switchWeaponsBtn = Pad(1600, 400); a.sprintBtn = Pad(1400, 100);
		a.joystickGraphic = Obj("Stick").transform;
		a.joystickGraphic.gameObject.AddComponent<MeshRenderer>();
		root.SetActive(true);
		return a;
	}

	/// <summary>A Gun_Regular with walk and run clips by speed range, Idle and Fire by name; it hides itself on waking.</summary>
	public static Gun_Regular Gun()
	{
		GameObject o = Obj("Rifle");
		o.SetActive(false);
		Animation an = o.AddComponent<Animation>();
		Gun_Regular g = o.AddComponent<Gun_Regular>();
		Sway(g.simpleSpring, o.transform);
		Gun_Regular.WeaponInfo wi = g.weaponInfo;
		// Five bullets and fire rate 0 let the gun fire on consecutive steps.
		wi.fireRate = 0; wi.bulletCounter = 5;
		wi.ammoCountTxt = o.AddComponent<TextMesh>();
		wi.crosshairObj = Obj("Cross");
		wi.crosshairObj.AddComponent<MeshRenderer>();
		O_AnimationObj w = g.weaponAnimObj;
		w.animationsBasedOnMovement = new List<O_AnimationObj.AnimationMovementObjs>();
		w.animationsBasedOnName = new List<O_AnimationObj.AnimationBasedOnName>();
		foreach (string n in new[] { "Walk", "Run" })
			w.animationsBasedOnMovement.Add(new O_AnimationObj.AnimationMovementObjs { minMaxSpeed = n == "Walk" ? new Vector2(0, 1) : new Vector2(1, 2), speedEffect = true, animationComp = an, clip = Clip(n) });
		foreach (string n in new[] { "Idle", "Fire" })
			w.animationsBasedOnName.Add(new O_AnimationObj.AnimationBasedOnName { name = n, animationComp = an, clip = Clip(n) });
		// Reactivating wakes the gun with its animation lists already filled.
		o.SetActive(true);
		return g;
	}
}
