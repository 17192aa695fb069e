/*
 * The game's scenes, laid out as their scene files would be, with blank art and sound: MainMenuPlay,
 * MainMenu, Game and Agent. Roots are built inactive, so that every field is set before any Awake
 * as in a loaded scene, and are woken in order once the scene is complete.
 */
extern alias part001;
using System;
using System.Collections.Generic;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// Parentless objects made while the current scene is built; All walks them, and each scene
	/// load replaces the list.
	/// </summary>
	public static List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Every clip name created in any scene; it is never cleared, and ShowObject checks Animations
	/// against it.
	/// </summary>
	public static HashSet<string> clipNames = new HashSet<string>();

	public static void Register()
	{
		// The name "MainMenu" builds GuiMenu.
		foreach (var (name, build) in new (string, Action)[] { ("MainMenuPlay", MainMenuPlay), ("MainMenu", GuiMenu), ("Game", Game), ("Agent", Agent) })
			Host.RegisterScene(name, () =>
			{
				// A fresh list keeps the previous scene's roots from being woken or listed again.
				roots = new List<GameObject>();
				build();
				// Roots wake only after the builder returns, in creation order, so each Awake sees
				// every field set; the copy keeps the loop independent of changes to the list.
				foreach (GameObject r in roots.ToArray()) r.SetActive(true);
			});
	}

	public static IEnumerable<GameObject> All()
	{
		// Destroyed roots test false and are skipped.
		foreach (GameObject r in roots.ToArray())
			if (r) foreach (GameObject g in Tree(r.transform)) yield return g;
	}

	static IEnumerable<GameObject> Tree(Transform t)
	{
		yield return t.gameObject;
		// Depth-first, each object before its children.
		foreach (Transform c in t) foreach (GameObject g in Tree(c)) yield return g;
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	static AnimationClip Clip(string name, float length) { clipNames.Add(name); return new AnimationClip(name, length); }
	static AudioClip Sound(string name, float length) => new AudioClip(name, length);
	/// <summary>
	/// One-pixel textures named so that Show and Fmt can print which one is shown.
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
	static Material Mat(string name) => new Material { name = name };

	/// <summary>A root starts inactive and is woken with the scene; a child sits at pos in its parent.</summary>
	static GameObject Obj(string name, Vector3 pos, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		// Only roots are deactivated; children are inactive through their parent until it wakes.
		if (parent == null) { go.SetActive(false); roots.Add(go); }
		else go.transform.parent = parent;
		// For a root the local position is its world position.
		go.transform.localPosition = pos;
		return go;
	}

	static GameObject Box(string name, Vector3 pos, Vector3 size, Transform parent = null, string tag = "Untagged")
	{
		var go = Obj(name, pos, parent, tag);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject Prefab(string name, string tag, params Type[] comps)
	{
		// The prefab gets the given tag and one component of each listed type.
		var p = Host.Prefab(name);
		p.tag = tag;
		foreach (Type t in comps) p.AddComponent(t);
		return p;
	}

	static void Anim(GameObject go, float length, params string[] clips)
	{
		var a = go.AddComponent<Animation>();
		// Every clip on the object has the same length, and its name is also its key.
		foreach (string c in clips) a.AddClip(Clip(c, length), c);
	}

	static GUITexture Gui(string name, float x, float y, float w, float h, string tex, Transform parent)
	{
		var go = Obj(name, V(x, y, 0), parent);
		// GUITexture reads the position as screen fractions and the scale as width and height in
		// screen fractions.
		go.transform.localScale = V(w, h, 1);
		var g = go.AddComponent<GUITexture>();
		g.texture = Tex(tex);
		return g;
	}

	static Camera GuiCamera(string name)
	{
		// Placed 5000 above the world, so the orthographic GUI camera sees only its own controls.
		var c = Obj(name, V(0, 5000, 0)).AddComponent<Camera>();
		c.orthographic = true;
		return c;
	}

	/// <summary>A control 10 before the GUI camera, pinned at a viewport point; size 0 has no collider.</summary>
	static GameObject Pad(string name, Camera cam, float vx, float vy, float size)
	{
		// The offset from the camera to the viewport point at depth 10 becomes the local position;
		// this holds because the camera object is unrotated and unscaled. For example, (.5, .5)
		// gives (0, 0, 10).
		var go = Obj(name, cam.ViewportToWorldPoint(V(vx, vy, 10)) - cam.transform.position, cam.transform);
		if (size > 0) go.AddComponent<BoxCollider>().size = V(size, size, .1f);
		go.AddComponent<MeshRenderer>().material = Mat(name);
		var o = go.AddComponent<J_OrganizeOnScreen>();
		// The organiser gets the same viewport fractions and distance that placed the pad.
		o.xPercent = vx; o.yPercent = vy; o.length = 10; o.cam = cam;
		return go;
	}

	static T Btn<T>(string name, Camera cam, float vx, float vy) where T : Component
	{
		// Buttons get a 1.5 square collider; Look enlarges its own afterwards.
		var go = Pad(name, cam, vx, vy, 1.5f);
		var b = go.AddComponent<T>();
		// Each button type has its own public btnInfo field, found by name; a type without one
		// fails here.
		var info = (FPS_Input.Button)typeof(T).GetField("btnInfo").GetValue(b);
		info.collider = go.collider; info.buttonName = name; info.guiCam = cam;
		return b;
	}

	static void Spring(O_Spring.SimpleSpring s, GameObject trans, GameObject target)
	{
		s.trans = trans.transform;
		// The target also serves as the target's parent.
		s.targetTrans = s.targetParentTrans = target.transform;
	}

	/// <summary>The ground and a fence 100 away on each side, so that rays along the ground meet something.</summary>
	static void Ground()
	{
		// The ground is 1 thick and centred at -.5, so its top is at y 0.
		Box("Ground", V(0, -.5f, 0), V(400, 1, 400), null, "ground");
		for (int i = 0; i < 4; i++)
			Box("Fence" + i, V(i == 0 ? 100 : i == 1 ? -100 : 0, 30, i == 2 ? 100 : i == 3 ? -100 : 0), i < 2 ? V(1, 60, 200) : V(200, 60, 1));
	}

	static void MainMenuPlay()
	{
		// The MainCamera tag is what Camera.main looks for.
		Obj("MainCamera", default, null, "MainCamera").AddComponent<Camera>();
		var go = Obj("MainMenu", default);
		var m = go.AddComponent<part001::MainMenu>();
		go.audio.clip = Sound("menu_music", 60);
		go.audio.loop = true;
		m.play = Gui("Play", .5f, .5f, .25f, .15f, "play_up", go.transform);
		m.audiob = Gui("Audio", .1f, .1f, .1f, .1f, "audio_on", go.transform);
		m.info = Gui("Info", .9f, .1f, .1f, .1f, "info_up", go.transform);
		m.rate = Gui("Rate", .5f, .25f, .25f, .12f, "rate_up", go.transform);
		m.loading = Gui("Loading", .5f, .5f, 1, 1, "loading", go.transform);
		// Each pair holds the down texture first and the up texture second; the buttons start on
		// their up texture.
		m.playSelectors = new[] { Tex("play_down"), Tex("play_up") };
		m.audiobSelectors = new[] { Tex("audio_off"), Tex("audio_on") };
		m.infoSelectors = new[] { Tex("info_down"), Tex("info_up") };
		m.rateSelectors = new[] { Tex("rate_down"), Tex("rate_up") };
		m.button_click = Sound("button_click", .2f);
		Obj("AdmobInterstitial", default).AddComponent<part001::AdmobInterstitial>();
		Obj("HeyZap", default).AddComponent<part001::HeyZap>();
	}

	static void GuiMenu()
	{
		Obj("MainCamera", default, null, "MainCamera").AddComponent<Camera>();
		// The MainMenu without the alias, not part001's MainMenu used in MainMenuPlay.
		Obj("MainMenu", default).AddComponent<MainMenu>().mySkin = new GUISkin();
	}

	static void Game()
	{
		Ground();
		var wall = Box("Wall", V(0, 5, 40), V(120, 10, 1));
		// The Wood surface matches the "Wood" impact object in RegularBullet, so hits on the wall
		// use the splinters and WoodMark.
		wall.AddComponent<M_Surface>().surfaceProp = M_Surface.Surface.Wood;
		wall.AddComponent<M_ParticleDamage>().particle = Effect("Sparks");
		Box("Hill", V(0, 3, -50), V(20, 6, 4), null, "terrain");
		Box("Ladder", V(10, 3, -20), V(2, 6, .5f));
		// A trigger, so bodies pass through the water volume instead of colliding with it.
		Box("Water", V(20, 1, -10), V(10, 4, 10)).collider.isTrigger = true;
		Box("Crate", V(-5, .5f, -15), V(1, 1, 1)).AddComponent<Rigidbody>();

		// The first-person player, clear of the origin where the pools' helper cube appears; its
		// camera is the main camera and carries Sniper1.
		var player = Obj("Player", V(0, 1, -10));
		var agent = player.AddComponent<M_Agent_Regular>();
		var pivot = Obj("CameraPivot", V(0, .5f, 0), player.transform);
		var camTarget = Obj("CameraTarget", default, pivot.transform);
		var camObj = Obj("MainCamera", default, pivot.transform, "MainCamera");
		var cam = camObj.AddComponent<Camera>();
		camObj.AddComponent<AudioSource>().clip = Sound("game_music", 60);
		var sniper = camObj.AddComponent<Sniper1>();
		sniper.gunFire = Sound("gun_fire", .5f);
		sniper.untagged = Prefab("BulletHole", "Untagged", typeof(MeshRenderer));
		Spring(camObj.AddComponent<M_RegularCamera>().simpleSpring, camObj, camTarget);
		agent.camInfo.camObj = pivot.transform;
		// The camera pivot's pitch is held between -60 and 60.
		agent.camInfo.minMaxRotation = new Vector2(-60, 60);
		agent.rotatePlayerInfo.thisTrans = player.transform;
		player.AddComponent<M_CheckInWater>().camObj = camObj.transform;
		var gunCamera = Obj("GunCamera", default, camObj.transform);
		gunCamera.AddComponent<Camera>();

		// The GUI camera with the touch controls, the ammo text and the crosshairs.
		var gui = GuiCamera("GUICamera");
		// Size 0, so the text has no collider and cannot be pressed.
		var ammo = Pad("AmmoText", gui, .85f, .92f, 0).AddComponent<TextMesh>();
		GameObject crosshair = Pad("Crosshair", gui, .5f, .5f, 0), scope = Pad("ScopeCrosshair", gui, .5f, .5f, 0);
		scope.SetActive(false);
		// Both guns share the one bullet prefab and muzzle flash.
		Transform bullet = RegularBullet(), flash = Prefab("MuzzleFlash", "Untagged", typeof(MuzzleDestroyerScript)).transform;
		// The rifle has index 0, 10 rounds a magazine and 30 in total; the pistol has index 1, 6
		// and 18.
		Gun("Rifle", 0, camObj.transform, bullet, flash, ammo, crosshair, 10, 30);
		Gun("Pistol", 1, camObj.transform, bullet, flash, ammo, crosshair, 6, 18);
		var dpad = Btn<Btn_DPad>("DPad", gui, .12f, .2f);
		var stick = Obj("Joystick", default, dpad.transform);
		stick.AddComponent<MeshRenderer>();
		stick.SetActive(false);
		dpad.dPadBtn.joystickGraphic = stick.transform;
		dpad.dPadBtn.radiusForDPad = 100;
		dpad.gameObject.AddComponent<MeshFilter>();
		var quad = dpad.gameObject.AddComponent<GUI_Implementation>();
		// Four corners from -1 to 1 make two triangles; Vector3.back faces the GUI camera, which
		// looks along +z. The uvs use V and drop z when converted to Vector2.
		quad.points = new[] { V(-1, -1, 0), V(1, -1, 0), V(-1, 1, 0), V(1, 1, 0) };
		quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		quad.uvs = new Vector2[] { V(0, 0, 0), V(1, 0, 0), V(0, 1, 0), V(1, 1, 0) };
		quad.normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
		((BoxCollider)Btn<Btn_RotatePlayer>("Look", gui, .6f, .65f).collider).size = V(8, 5, .1f);
		var fire = Btn<Btn_Fire>("Fire", gui, .88f, .2f);
		fire.fireBtn.meshRend = fire.GetComponent<MeshRenderer>();
		var jump = Btn<Btn_Jump>("Jump", gui, .72f, .12f);
		jump.jumpBtn.renderer = jump.GetComponent<MeshRenderer>();
		var crouch = Btn<Btn_Crouch>("Crouch", gui, .58f, .12f);
		crouch.crouchBtn.standingGraphic = Mat("Standing");
		crouch.crouchBtn.crouchingGraphic = Mat("Crouching");
		crouch.crouchControl.playerObj = player.transform;
		crouch.crouchControl.mainObj = pivot.transform;
		crouch.crouchControl.contr = player.GetComponent<CharacterController>();
		crouch.crouchMotor.movement.maxForwardSpeed = 4;
		var sprint = Btn<Btn_Sprint>("Sprint", gui, .12f, .5f);
		sprint.agent = agent;
		// 20, against the motor's default maximum speed of 10.
		sprint.newSprintSpeed = 20;
		var sw = Btn<Btn_SwitchWeapon>("SwitchWeapon", gui, .88f, .45f);
		sw.crosshairTexture = crosshair;
		sw.crosshairTextureSmall = scope;
		sw.gunCamera = gunCamera;
		Obj("FPS_Input", default).AddComponent<FPS_Input>();

		var hud = Obj("HUD", default);
		sniper.fire = Gui("FireTexture", .9f, .85f, .15f, .12f, "fire", hud.transform);
		var gm = Obj("GameManager", default).AddComponent<GameManager>();
		gm.mySkin = new GUISkin();
		gm.Terr_killed = Obj("TerroristsKilled", V(.1f, .95f, 0), hud.transform).AddComponent<GUIText>();
		gm.civil_killed = Obj("CiviliansKilled", V(.1f, .9f, 0), hud.transform).AddComponent<GUIText>();
		Obj("PauseMenu", default).AddComponent<PauseScript>();

		// The gallery: 55 targets 40 ahead of the player, 3 degrees apart, alternately right and left.
		var gallery = Obj("Gallery", default);
		GameObject[] slots = new GameObject[55];
		for (int i = 0; i < slots.Length; i++)
		{
			// The angle sequence is 0, -3, +3, -6, +6 degrees and so on to ±81. For i = 3, a = -6
			// degrees, giving a position of about (-4.18, 1.5, 29.78).
			var a = (i % 2 == 0 ? 3 : -3) * ((i + 1) / 2) * Mathf.Deg2Rad;
			// The -10 matches the player's z, so every target is 40 from the player.
			var p = V(40 * Mathf.Sin(a), 1.5f, 40 * Mathf.Cos(a) - 10);
			var t = slots[i] = Box("Target" + i.ToString("00"), p, V(1, 2, 1), gallery.transform);
			Anim(t, .5f, "DummyDown", "DummyUp");
			t.AddComponent<CollidableScript>();
			// i = 2, 6, … 54 gives 14 hostages; the other 41 are enemies.
			if (i % 4 == 2) t.AddComponent<HostageScript>();
			else t.AddComponent<EnemyScript>();
			// i = 5, 11, … 53 gives 9 moving targets. These are all odd and the hostages are all
			// even, so every moving target is an enemy.
			if (i % 6 != 5) continue;
			var r = t.AddComponent<RailingEnemy>();
			r.startPoint = p;
			// (cos a, 0, -sin a) is a unit step along the circle's tangent, across the player's
			// line of sight.
			r.endPoint = p + V(Mathf.Cos(a), 0, -Mathf.Sin(a));
		}
		// The manager gets all 55 slots in index order.
		Obj("DummyManager", default).AddComponent<DummyManager>().dummyArray = slots;
		Fight(cam, hud.transform);
	}

	static GameObject Effect(string name)
	{
		var p = Prefab(name, "Untagged", typeof(ParticleSystem), typeof(M_ParticleDespawn));
		// Every effect plays for half a second.
		p.GetComponent<ParticleSystem>().duration = .5f;
		return p;
	}

	static Transform Mark(string name)
	{
		var d = Prefab(name, "Untagged", typeof(MeshRenderer), typeof(M_DespawnObj)).GetComponent<M_DespawnObj>();
		d.time = 10;
		// All marks live for 10, and only BulletMark sets dontDestroyThis.
		d.dontDestroyThis = name == "BulletMark";
		return d.transform;
	}

	static Transform RegularBullet()
	{
		var b = Prefab("RegularBullet", "Untagged", typeof(M_RegularBullet)).GetComponent<M_RegularBullet>();
		// -1 sets every bit, so the bullet can hit every layer.
		b.bulletInfo.layerMask = -1;
		b.damageInfo.damageInfo.damage = 10;
		b.handleImpact.defaultImpact = new O_HandleImpact.DefaultImpact { explosionObj = Effect("Impact").transform, markObj = Mark("BulletMark") };
		var splinters = Prefab("Splinters", "Untagged", typeof(AudioSource), typeof(M_SoundDespawn)).transform;
		// Hits on a Wood surface use the splinters and WoodMark; all other hits use the default
		// impact.
		b.handleImpact.impactObjs = new[] { new O_HandleImpact.ImpactObject { name = "Wood", surfaceType = M_Surface.Surface.Wood, explosionObj = splinters, markObj = Mark("WoodMark") } };
		return b.transform;
	}

	static void Gun(string name, int index, Transform cam, Transform bullet, Transform flash, TextMesh ammo, GameObject crosshair, int mag, int total)
	{
		// Sits .3 right, .3 down and .6 ahead of the camera.
		var go = Obj(name, V(.3f, -.3f, .6f), cam);
		GameObject model = Obj(name + "Model", default, go.transform), target = Obj(name + "Target", default, go.transform);
		var anim = go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		var gun = go.AddComponent<Gun_Regular>();
		gun.weaponFPSObj.name = name;
		gun.weaponFPSObj.index = index;
		var ao = gun.weaponAnimObj;
		ao.animationsBasedOnName = new List<O_AnimationObj.AnimationBasedOnName>();
		foreach (var (clip, length) in new[] { ("Fire", .1f), ("Reload", 1.5f), ("MoveIn", .5f), ("MoveOut", .5f), ("Idle", 1f) })
			ao.animationsBasedOnName.Add(new O_AnimationObj.AnimationBasedOnName { name = clip, clip = Clip(clip, length), animationComp = anim });
		ao.animationsBasedOnMovement = new List<O_AnimationObj.AnimationMovementObjs>
			{ new O_AnimationObj.AnimationMovementObjs { name = "Walk", minMaxSpeed = new Vector2(0, 1), speedEffect = true, clip = Clip("Walk", 1), animationComp = anim } };
		Spring(gun.simpleSpring, model, target);
		var w = gun.weaponInfo;
		// The gun starts with a full magazine.
		w.bulletsPerMag = w.bulletCounter = mag;
		w.bulletsTotal = total;
		w.bullet = bullet;
		w.muzzleFlash = flash;
		w.muzzleObj = Obj(name + "Muzzle", V(0, 0, .5f), go.transform).transform;
		w.camObj = cam;
		w.gunGraphic = model;
		w.ammoCountTxt = ammo;
		w.reloadSFX = Sound("reload", 1.5f);
		w.crosshair = Mat(name + "Crosshair");
		w.crosshairObj = crosshair;
	}

	/// <summary>Part 001's fight: the Player-tagged body, two enemies that walk up to it, the prefabs.</summary>
	static void Fight(Camera cam, Transform hud)
	{
		var explosion = Prefab("Explosion", "Untagged", typeof(ParticleSystem), typeof(part001::DestroyAST));
		var bullet = Body(Prefab("Bullet", "bullet", typeof(part001::Bullet), typeof(part001::DestroyAST))).GetComponent<part001::Bullet>();
		// These arrays start with 21 and 5 empty slots.
		bullet.Enemy = new GameObject[21];
		bullet.explossion = explosion;
		var missile = Body(Prefab("Missile", "missile", typeof(part001::missile), typeof(part001::DestroyAST))).GetComponent<part001::missile>();
		missile.enemy = new GameObject[5];
		missile.explossion = explosion;
		var lazer = Body(Prefab("Lazer", "lazer", typeof(part001::DestroyAST)));
		lazer.GetComponent<BoxCollider>().size = V(2, 2, 2);

		// The body tagged Player stands at x -70, away from the gallery player at x 0.
		var soldier = Box("Soldier", V(-70, 1, -10), V(1, 2, 1), null, "Player");
		Anim(soldier, 2, "Daying_on_back");
		soldier.AddComponent<part001::NewBehaviourScript>();
		soldier.AddComponent<part001::FireGun>().bulletfire = bullet.gameObject;
		var zoom = soldier.AddComponent<part001::Zoom>();
		zoom.cam = cam;
		zoom.nearZoom = Gui("NearZoom", .5f, .5f, 1, 1, "near_zoom", hud);
		zoom.farZoom = Gui("FarZoom", .5f, .5f, 1, 1, "far_zoom", hud);
		// Both zoom overlays start hidden.
		zoom.nearZoom.gameObject.SetActive(false);
		zoom.farZoom.gameObject.SetActive(false);
		var launcher = Obj("Launcher", V(0, 1, 0), soldier.transform).AddComponent<part001::FireGun>();
		launcher.bulletfire = missile.gameObject;
		// The missile launcher starts disabled.
		launcher.enabled = false;
		Enemy("Enemy1", V(-40, .5f, -10), V(-68.8f, .5f, -10), lazer);
		Enemy("Enemy2", V(-40, .5f, 0), V(-70, .5f, -8.8f), lazer);
		// The five that the missile finds by name, in a row behind the player, enemy5 straight behind.
		for (int i = 1; i <= 5; i++)
			Enemy("enemy" + i, V(5 * i - 25, .5f, -30), V(-68.8f, .5f, -10 - 1.2f * i), lazer);

		var group = Prefab("Group1", "Untagged", typeof(part001::DestroyAST));
		Box("Trooper", V(0, 1, 0), V(1, 2, 1), group.transform);
		Obj("Groups", default).AddComponent<part001::Groups>().group1 = group;
	}

	static GameObject Body(GameObject p)
	{
		// A small 0.2 collider with a rigidbody, so the projectile is moved by physics.
		p.AddComponent<BoxCollider>().size = V(.2f, .2f, .2f);
		p.AddComponent<Rigidbody>();
		return p;
	}

	static void Enemy(string name, Vector3 pos, Vector3 point, GameObject lazer)
	{
		// The tag is the lowercased name: Enemy1 becomes enemy1, and enemy1 to enemy5 keep their
		// names.
		var e = Box(name, pos, V(1, 1, 1), null, name.ToLower());
		Anim(e, 1.5f, "Walking", "Fire_standing", "Daying_on_back");
		var en = e.AddComponent<part001::Enemy>();
		en.lazer_Pref = lazer;
		// The walk target is a separate root at the given point.
		en.point = Obj(name + "Point", point);
		// The head sits one unit above the body with the same tag, and HeadShot is linked back to
		// the body.
		Box(name + "Head", V(0, 1, 0), V(1, 1, 1), e.transform, e.tag).AddComponent<part001::HeadShot>().gm = e;
	}

	static void Agent()
	{
		Ground();
		var gui = GuiCamera("AgentGUI");
		var go = Obj("Agent", V(0, 1, 0));
		var ac = go.AddComponent<M_AgentControl>();
		var pivot = Obj("AgentPivot", V(0, .5f, 0), go.transform);
		var camTarget = Obj("AgentCameraTarget", default, pivot.transform);
		var cam = Obj("AgentCamera", default, pivot.transform, "MainCamera");
		cam.AddComponent<Camera>();
		Spring(cam.AddComponent<M_RegularCamera>().simpleSpring, cam, camTarget);
		var gun = Obj("AgentGun", V(.3f, -.3f, .6f), cam.transform);
		GameObject model = Obj("AgentGunModel", default, gun.transform), target = Obj("AgentGunTarget", default, gun.transform);
		var rg = gun.AddComponent<M_RegularGun>();
		var wa = rg.weaponAnimationObj;
		wa.environmentAnimObj = wa.movementAnimObj = wa.weaponAnimObj = gun.AddComponent<Animation>();
		wa.targetTrans = wa.parentTargetTrans = target.transform;
		wa.w_Idle = Clip("Idle", 1); wa.w_Move = Clip("Move", 1); wa.w_Fire = Clip("Fire", .1f);
		wa.w_MoveIn = Clip("MoveIn", .5f); wa.w_MoveOut = Clip("MoveOut", .5f);
		Spring(rg.simpleSpring, model, target);
		var crouch = Obj("AgentCrouch", default, go.transform).AddComponent<M_CrouchControl>();
		crouch.playerObj = go.transform;
		crouch.mainObj = pivot.transform;
		crouch.contr = go.GetComponent<CharacterController>();
		// The agent turns and pitches the same pivot.
		ac.camObj = ac.mainObj = pivot.transform;
		ac.guiCam = gui;
		ac.dPad = Pad("DPad", gui, .12f, .2f, 1.5f).collider;
		// The joystick sits at the D-pad's point and has size 0, so it has no collider.
		ac.joystickGraphic = Pad("Joystick", gui, .12f, .2f, 0).transform;
		ac.sprintBtn = Pad("Sprint", gui, .12f, .5f, 1.5f).collider;
		ac.crouchBtn = Pad("Crouch", gui, .58f, .12f, 1.5f).collider;
		ac.jumpBtn = Pad("Jump", gui, .72f, .12f, 1.5f).collider;
		ac.fireBtn = Pad("Fire", gui, .88f, .2f, 1.5f).collider;
		ac.switchWeaponsBtn = Pad("SwitchWeapon", gui, .88f, .45f, 1.5f).collider;

		Box("Ladder", V(0, 3, 5), V(2, 6, .5f));
		var car = Box("Vehicle", V(10, 1, 10), V(2, 1, 4)).AddComponent<M_VehicleMotor>();
		// Wheels sit 1 to each side, 1.5 ahead or behind, and .5 below the body.
		car.frontWheels = new[] { Wheel(car, "WheelFL", -1, 1.5f), Wheel(car, "WheelFR", 1, 1.5f) };
		car.backWheels = new[] { Wheel(car, "WheelBL", -1, -1.5f), Wheel(car, "WheelBR", 1, -1.5f) };
	}

	static M_VehicleMotor.Wheel Wheel(M_VehicleMotor car, string name, float x, float z)
	{
		var w = Obj(name, V(x, -.5f, z), car.transform);
		// The collider is on the wheel object; its mesh is a child that the motor can move
		// separately.
		return new M_VehicleMotor.Wheel { wheel = w.AddComponent<WheelCollider>(), trans = Obj(name + "Mesh", default, w.transform).transform };
	}
}
