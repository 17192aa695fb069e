// The first-person kit's touch buttons, weapons, gun, bullets, pools and effect lifetimes.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Notes where its object stood when it was last enabled.</summary>
public class EnabledAt : MonoBehaviour
{
	/// <summary>
	/// Each time the object is enabled, at is overwritten with its position then, so a test can
	/// tell whether a pooled copy was moved before it was switched on or only afterwards.
	/// </summary>
	public Vector3 at;
	void OnEnable() { at = transform.position; }
}

/// <summary>
/// Every test builds its own objects; World runs only in the tests that need the camera, HUD and
/// input, and the pool and effect tests go without it.
/// </summary>
public class KitWeaponTests : Scene
{
	/// <summary>
	/// Set only by World; in tests that skip World these stay null.
	/// </summary>
	Camera gui;
	Transform cam;
	TextMesh hud;
	GameObject cross;

	public KitWeaponTests()
	{
		// The pools are static and keyed by name; a load would clear them in the game.
		S_ObjectSpawner<Transform>.ClearOutDictionary();
		// A generic class with different type arguments gets its own static state, so each of the
		// two spawner forms is cleared separately before every test.
		S_ObjectSpawner<Transform, M_GenericBullet>.ClearOutDictionary();
	}

	// The input, an orthographic GUI camera looking along +z at buttons on z = 10, the main camera
	// high above them, the ammo text and the crosshair.
	void World()
	{
		// Tests that touch buttons or guns call World first, so the input object, GUI camera, main
		// camera and HUD exist before any button or gun is made.
		new GameObject("Input").AddComponent<FPS_Input>();
		gui = new GameObject("GUI").AddComponent<Camera>();
		gui.orthographic = true;
		// The MainCamera tag makes this camera Camera.main, whose field of view the switch test
		// reads.
		GameObject main = new GameObject("Main") { tag = "MainCamera" };
		main.AddComponent<Camera>();
		cam = main.transform;
		// Targets in the fire tests sit at (0, 100, 10), ten units straight ahead of this camera
		// along +z.
		cam.position = new Vector3(0, 100, 0);
		hud = new GameObject("Ammo").AddComponent<TextMesh>();
		cross = new GameObject("Cross");
		cross.AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// A named object carrying a default one-unit BoxCollider at the given position, used both for
	/// buttons and for shot targets.
	/// </summary>
	static BoxCollider Box(string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		return go.AddComponent<BoxCollider>();
	}

	// A touch for one frame at GUI x (108 px a unit from the centre).
	static void Tap(int id, TouchPhase phase, float x, float dx = 0)
	{
		// Only this one touch is present for the frame; for example, x = 2 gives 960 + 216 = 1176
		// px, on the button built at GUI x 2.
		Input.SetTouches(new Touch { fingerId = id, phase = phase, position = new Vector2(960 + 108 * x, 540), deltaPosition = new Vector2(dx, 0) });
		// One frame passes so the buttons see this touch before the next call replaces it.
		Host.Step(1);
	}

	static void Press(string button)
	{
		// The button is held for one frame and then released for one more, so two presses in a row
		// are two separate downs.
		Input.Hold(button);
		Host.Step(1);
		Input.Release(button);
		Host.Step(1);
	}

	FPS_Input.Button Button(string name, float x, List<string> log, Camera via = null)
	{
		// via replaces the GUI camera, which lets a test put a button behind a camera that cannot
		// see it.
		FPS_Input.Button b = new FPS_Input.Button { collider = Box(name, new Vector3(x, 0, 10)), guiCam = via ?? gui };
		// Each handler logs name, phase and finger id, so a test checks the whole sequence of
		// events as one joined string.
		b.OnTouchDown = t => log.Add(name + " down " + t.fingerId);
		b.OnTouchHold = t => log.Add(name + " hold " + t.fingerId);
		b.OnTouchUp = t => log.Add(name + " up " + t.fingerId);
		// Init runs only after the collider, camera and handlers are all set.
		b.Init();
		return b;
	}

	// A button script on a collider at GUI x, wired before it wakes, as the inspector would.
	T Btn<T>(float x) where T : MonoBehaviour
	{
		BoxCollider box = Box(typeof(T).Name, new Vector3(x, 0, 10));
		// The object is switched off before the script is added, so its wake-up code runs only at
		// SetActive(true), after btnInfo has been filled in.
		box.gameObject.SetActive(false);
		T b = box.gameObject.AddComponent<T>();
		// btnInfo is read by reflection because each button script type declares its own public
		// field of that name.
		FPS_Input.Button info = (FPS_Input.Button)typeof(T).GetField("btnInfo").GetValue(b);
		info.collider = box;
		info.guiCam = gui;
		box.gameObject.SetActive(true);
		return b;
	}

	// A gun of 3 rounds a magazine with 4 in reserve; MoveIn and MoveOut last 0.5 s, Reload 1 s.
	Gun_Regular Gun(string name, int index, Transform bullet = null, Transform flash = null)
	{
		GameObject go = new GameObject(name);
		// As with the buttons, the gun stays inactive until every field below is filled, and it
		// wakes at SetActive(true).
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		Animation anim = go.AddComponent<Animation>();
		Transform model = new GameObject("Model").transform, aim = new GameObject("Aim").transform, muzzle = new GameObject("Muzzle").transform;
		model.parent = aim.parent = go.transform;
		// The muzzle hangs under the model, and the fire test expects the flash to be parented to
		// it and placed at its position.
		muzzle.parent = model;
		Gun_Regular g = go.AddComponent<Gun_Regular>();
		g.weaponFPSObj.name = name;
		g.weaponFPSObj.index = index;
		g.weaponAnimObj.animationsBasedOnMovement = new List<O_AnimationObj.AnimationMovementObjs>();
		g.weaponAnimObj.animationsBasedOnName = new List<O_AnimationObj.AnimationBasedOnName>();
		// At the test host's 1/60 s a frame, the 0.5 s MoveIn and MoveOut are over within 40
		// frames but not 20, and a 70-frame wait covers the 1 s Reload.
		foreach (string n in new[] { "MoveIn", "MoveOut", "Fire", "Reload" })
			g.weaponAnimObj.animationsBasedOnName.Add(new O_AnimationObj.AnimationBasedOnName { name = n, animationComp = anim, clip = new AnimationClip(n, n == "Reload" ? 1 : n == "Fire" ? .1f : .5f) });
		g.simpleSpring.trans = model;
		g.simpleSpring.targetTrans = g.simpleSpring.targetParentTrans = aim;
		Gun_Regular.WeaponInfo w = g.weaponInfo;
		// The chained assignment starts the magazine full at 3, so one shot leaves the HUD at
		// "Bullets: 2/4".
		w.bulletCounter = w.bulletsPerMag = 3;
		w.bulletsTotal = 4;
		w.bullet = bullet;
		w.muzzleFlash = flash;
		w.muzzleObj = muzzle;
		w.camObj = cam;
		w.ammoCountTxt = hud;
		w.crosshairObj = cross;
		w.crosshair = new Material();
		w.reloadSFX = new AudioClip("reload", 1);
		go.SetActive(true);
		return g;
	}

	// Wood gets its own pair, anything else the default one.
	static O_HandleImpact Impacts()
	{
		return new O_HandleImpact
		{
			defaultImpact = new O_HandleImpact.DefaultImpact { explosionObj = Host.Prefab("Spark").transform, markObj = Host.Prefab("Hole").transform },
			impactObjs = new[] { new O_HandleImpact.ImpactObject { surfaceType = M_Surface.Surface.Wood, explosionObj = Host.Prefab("WoodHit").transform, markObj = Host.Prefab("WoodMark").transform } },
		};
	}

	static Transform Bullet()
	{
		GameObject p = Host.Prefab("Bullet");
		M_RegularBullet b = p.AddComponent<M_RegularBullet>();
		// A mask of -1 lets the bullet hit every layer; the surface test narrows it to cast
		// through glass.
		b.bulletInfo.layerMask = -1;
		// The 30 here is the damage the crate's agent is expected to receive.
		b.damageInfo.damageInfo.damage = 30;
		b.handleImpact = Impacts();
		return p.transform;
	}

	[Fact]
	public void ATouchOnAButtonIsItsFingersUntilItEnds()
	{
		World();
		List<string> log = new List<string>();
		FPS_Input.Button a = Button("A", 0, log), b = Button("B", 2, log);
		Tap(3, TouchPhase.Began, 0);
		Assert.Equal(3, a.fingerId);
		// The finger moves off the button to x = 5, yet A keeps it: Moved and Stationary each log
		// a hold for finger 3.
		Tap(3, TouchPhase.Moved, 5);
		Tap(3, TouchPhase.Stationary, 5);
		Tap(3, TouchPhase.Canceled, 5);
		// Canceled ends the touch just as Ended would: A logs up and its fingerId goes back to
		// 1111.
		Assert.Equal(1111, a.fingerId);
		Tap(4, TouchPhase.Began, 2);
		Tap(4, TouchPhase.Ended, 2);
		FPS_Input.RemoveButton(a);
		Tap(5, TouchPhase.Began, 2); // B still holds the camera
		FPS_Input.RemoveButton(b);
		// Turned 180 degrees, this camera looks along -z, away from buttons at z = 10, so C never
		// sees a touch and logs nothing.
		Camera away = new GameObject("Away").AddComponent<Camera>();
		away.orthographic = true;
		away.transform.Rotate(0, 180, 0);
		Button("C", 0, log, away);
		Tap(6, TouchPhase.Began, 0); // the GUI camera went with B
		// Finger 6's touch logs no entry at all, and the removed A logs none for finger 5.
		Assert.Equal("A down 3,A hold 3,A hold 3,A up 3,B down 4,B up 4,B down 5", string.Join(",", log));
	}

	[Fact]
	public void ASecondFingerCannotTakeAHeldButton()
	{
		World();
		List<string> log = new List<string>();
		Button("A", 0, log);
		Tap(1, TouchPhase.Began, 0);
		// While finger 1 owns A, finger 2's Began and Ended on the same spot log nothing; only
		// finger 1's next Moved logs a hold.
		Tap(2, TouchPhase.Began, 0);
		Tap(2, TouchPhase.Ended, 0);
		Tap(1, TouchPhase.Moved, 0);
		Assert.Equal("A down 1,A hold 1", string.Join(",", log));
	}

	[Fact]
	public void SwitchWeaponHidesTheGunAndShowsTheNextOnceHidden()
	{
		World();
		Gun_Regular pistol = Gun("Pistol", 0), rifle = Gun("Rifle", 1);
		Btn_SwitchWeapon sw = Btn<Btn_SwitchWeapon>(2);
		sw.crosshairTexture = new GameObject("Big");
		sw.crosshairTexture.SetActive(false); // the small view at start
		sw.crosshairTextureSmall = new GameObject("Small");
		sw.gunCamera = new GameObject("GunCam");
		// Seventy frames let the first weapon, index 0, finish showing while index 1 stays hidden.
		Host.Step(70);
		Assert.True(pistol.gameObject.activeSelf);
		Assert.False(rifle.gameObject.activeSelf);
		Press("Switch Weapon");
		Press("Switch Weapon"); // inside timeBeforeTouchAgain: ignored
		// Twenty frames are about 0.33 s, less than the 0.5 s MoveOut, so the pistol is still
		// shown.
		Host.Step(20);
		Assert.True(pistol.gameObject.activeSelf); // MoveOut still playing
		// At 40 frames, about 0.67 s, MoveOut has ended, so the pistol is hidden and the rifle
		// shown.
		Host.Step(20);
		Assert.False(pistol.gameObject.activeSelf);
		Assert.True(rifle.gameObject.activeSelf);
		Assert.Equal(1, sw.switchBtn.WeaponIndex);
		// A touch on the switch button toggles the zoom view instead of switching weapons: the
		// large crosshair shows, the small one and the gun camera hide, and the main camera drops
		// to 20 degrees; a second touch restores 60.
		Tap(0, TouchPhase.Began, 2);
		Assert.True(sw.crosshairTexture.activeSelf);
		Assert.False(sw.crosshairTextureSmall.activeSelf || sw.gunCamera.activeSelf);
		Assert.Equal(20f, Camera.main.fieldOfView);
		Tap(0, TouchPhase.Ended, 2);
		Tap(0, TouchPhase.Began, 2);
		Assert.False(sw.crosshairTexture.activeSelf);
		Assert.True(sw.crosshairTextureSmall.activeSelf && sw.gunCamera.activeSelf);
		Assert.Equal(60f, Camera.main.fieldOfView);
	}

	[Fact]
	public void ASwitchWithNoMatchKeepsTheGunAndTheLastWrapsToTheFirst()
	{
		World();
		Gun_Regular pistol = Gun("Pistol", 0), rifle = Gun("Rifle", 1);
		// ForceSwitchWeapon takes effect at once, before any frame passes, unlike SwitchWeapon.
		FPS_Weapons.ForceSwitchWeapon(1);
		Assert.True(rifle.gameObject.activeSelf);
		// No weapon has index 7, so the rifle stays out.
		FPS_Weapons.SwitchWeapon(7);
		Host.Step(40);
		Assert.True(rifle.gameObject.activeSelf);
		// With no argument the switch moves past the last weapon, index 1, and wraps round to
		// index 0.
		FPS_Weapons.SwitchWeapon();
		Host.Step(40);
		Assert.True(pistol.gameObject.activeSelf);
		Assert.False(rifle.gameObject.activeSelf);
		// A weapon can also be chosen by name; the index switch that follows returns to the
		// pistol.
		FPS_Weapons.SwitchWeapon("Rifle");
		Host.Step(40);
		FPS_Weapons.SwitchWeapon(0);
		Host.Step(40);
		Assert.Equal("Pistol", FPS_Weapons.GetCurrentWeapon().name);
		Assert.True(pistol.gameObject.activeSelf);
		FPS_Weapons.ForceSwitchWeapon(1);
		Object.Destroy(pistol.gameObject); // a weapon before the current one goes
		Host.Step(1);
		// After the earlier pistol is destroyed, the current weapon is still reported as the
		// rifle.
		Assert.Equal("Rifle", FPS_Weapons.GetCurrentWeapon().name);
	}

	[Fact]
	public void FireButtonOrTouchShootsAPooledBulletWithAFlash()
	{
		World();
		// The rigidbody lets the test see the bullet push the target along +z.
		Rigidbody body = Box("Target", new Vector3(0, 100, 10)).gameObject.AddComponent<Rigidbody>();
		Gun_Regular gun = Gun("Rifle", 0, Bullet(), Host.Prefab("Flash").transform);
		Btn<Btn_Fire>(-2);
		int shots = 0;
		Vector3 aim = Vector3.zero;
		System.Action fired = () => shots++;
		System.Action<Vector3> look = v => aim = v;
		FPS_Events.OnWeaponFire += fired;
		FPS_Events.OnInputRotationVector += look;
		FPS_Weapons.ForceSwitchWeapon(0);
		Input.Hold("Fire");
		Host.Step(20); // still showing
		Input.Release("Fire");
		// Fire held while the gun is still showing does not shoot: the magazine stays at 3.
		Assert.Equal(3, gun.weaponInfo.bulletCounter);
		Host.Step(20);
		// One press fires once: the event count, the Fire clip, the HUD and the target's push all
		// reflect a single shot.
		Press("Fire");
		Assert.Equal(1, shots);
		Assert.True(gun.animation.IsPlaying("Fire"));
		Assert.Equal("Bullets: 2/4", hud.text);
		Assert.True(body.velocity.z > 0);
		// GameObject.Find returns active objects only, so this finds the flash copy that was
		// shown.
		Transform flash = GameObject.Find("Flash").transform;
		Assert.Same(gun.weaponInfo.muzzleObj, flash.parent);
		Assert.Equal(flash.parent.position, flash.position);
		Host.Step(20);
		// A touch on the fire button at GUI x -2 fires the second shot, leaving 1 round.
		Tap(0, TouchPhase.Began, -2);
		Assert.Equal(1, gun.weaponInfo.bulletCounter);
		Tap(0, TouchPhase.Moved, -2, 10); // too soon to fire again
		FPS_Events.OnWeaponFire -= fired;
		FPS_Events.OnInputRotationVector -= look;
		Assert.Equal(2, shots);
		// The 10 px sideways drag of the fire touch is passed on as a rotation of (4, 0, 0).
		Assert.Equal(new Vector3(4, 0, 0), aim);
	}

	[Fact]
	public void FireRateEmptyMagazineAndReloadArithmetic()
	{
		World();
		Gun_Regular gun = Gun("Rifle", 0);
		Btn<Btn_Fire>(-2);
		FPS_Weapons.ForceSwitchWeapon(0);
		// Forty frames let MoveIn end before Fire is held.
		Host.Step(40);
		Input.Hold("Fire");
		Host.Step(20);
		// Holding for 20 frames, about 0.33 s, fires at the start and again at 0.2 s, so 3 becomes
		// 1.
		Assert.Equal(1, gun.weaponInfo.bulletCounter); // 0.2 s between shots
		Host.Step(20);
		Input.Release("Fire");
		// The third shot empties the magazine, and the reload clip is set on the gun's audio
		// source.
		Assert.Equal(0, gun.weaponInfo.bulletCounter); // empty: reloading
		Assert.Same(gun.weaponInfo.reloadSFX, gun.audio.clip);
		Host.Step(70);
		// After about 1.17 s the reload has moved 3 rounds from the reserve of 4, leaving 3/1.
		Assert.Equal("Bullets: 3/1", hud.text);
		Press("Fire");
		// A manual reload after one more shot refills from what the reserve holds, not a full
		// magazine's worth.
		gun.weaponFPSObj.Reload();
		Host.Step(70);
		Assert.Equal("Bullets: 3/0", hud.text); // the last 1 of the reserve added to 2 left
	}

	[Fact]
	public void RegularBulletMarksTheMatchedSurfaceDamagesPushesAndHides()
	{
		World();
		GameObject crate = Box("Crate", new Vector3(0, 100, 10)).gameObject;
		crate.AddComponent<M_Surface>().surfaceProp = M_Surface.Surface.Wood;
		Rigidbody body = crate.AddComponent<Rigidbody>();
		O_DamageObj hit = null;
		crate.AddComponent<M_GenericAgent>().OnTakeDamageObj += d => hit = d;
		// The glass stands between the camera and the crate on layer 8.
		Box("Glass", new Vector3(0, 100, 5)).gameObject.layer = 8;
		Transform bullet = Bullet();
		bullet.GetComponent<M_RegularBullet>().bulletInfo.layerMask = ~(1 << 8); // casts through the glass
		Gun("Rifle", 0, bullet);
		FPS_Weapons.ForceSwitchWeapon(0);
		Host.Step(40);
		// Fire is called directly, so no button or input is involved.
		FPS_Weapons.GetCurrentWeapon().Fire();
		Assert.Same(crate.transform, GameObject.Find("WoodMark").transform.parent);
		// The crate's collider is one unit deep and centred at z = 10, so its front face, and the
		// hit point, is at z = 9.5.
		Assert.Equal(new Vector3(0, 100, 9.5f), GameObject.Find("WoodHit").transform.position);
		// Only the wood pair is spawned; the default spark stays absent.
		Assert.Null(GameObject.Find("Spark"));
		Assert.Equal(30, hit.damageInfo.damage);
		Assert.Equal(new Vector3(0, 0, 3.5f), body.velocity);
		// Find sees only active objects, so the bullet has been hidden after its hit.
		Assert.Null(GameObject.Find("Bullet"));
	}

	[Fact]
	public void AnUnmatchedSurfaceGetsTheDefaultPairWithinDistance()
	{
		// This test has no World; the tracer stands at the origin facing +z, toward the rock ten
		// units away.
		Transform rock = Box("Rock", new Vector3(0, 0, 10)).transform;
		// The rock's surface is left at its default, so it matches no wood entry and gets the
		// default pair.
		rock.gameObject.AddComponent<M_Surface>();
		M_TracerBullet tracer = new GameObject("Tracer").AddComponent<M_TracerBullet>();
		tracer.handleImpact = Impacts();
		tracer.Shoot();
		Assert.Same(rock, GameObject.Find("Hole").transform.parent);
		Assert.NotNull(GameObject.Find("Spark"));
		Assert.Null(GameObject.Find("WoodHit"));
		tracer.bulletInfo.distance = 5;
		// With distance 5 the rock at 10 is out of reach: no second hole, and the tracer stays
		// active.
		tracer.Shoot();
		Assert.Equal(1, rock.childCount);
		Assert.True(tracer.gameObject.activeSelf);
	}

	[Fact]
	public void TheSpawnerKeepsEachCopysCompUntilALoadClearsItThroughTheHelper()
	{
		// Registering Next lets LoadLevel succeed later in this test.
		Host.RegisterScene("Next", () => { });
		Transform shot = Host.Prefab("Shot").transform;
		shot.gameObject.AddComponent<M_GenericBullet>();
		shot.gameObject.AddComponent<EnabledAt>();
		Transform a = S_ObjectSpawner<Transform, M_GenericBullet>.SpawnObject(shot, Vector3.one, Quaternion.identity);
		// EnabledAt recorded (1, 1, 1), so the copy was moved to its place before it was switched
		// on.
		Assert.Equal(Vector3.one, a.GetComponent<EnabledAt>().at); // placed before it wakes
		// a is still in use, so a second copy is made instead of a being reused.
		Transform b = S_ObjectSpawner<Transform, M_GenericBullet>.SpawnObject(shot);
		Assert.NotSame(a, b);
		Assert.Equal(Vector3.one, a.position);
		// GetSavedComp returns the M_GenericBullet component stored for that copy.
		Assert.Same(b.GetComponent<M_GenericBullet>(), S_ObjectSpawner<Transform, M_GenericBullet>.GetSavedComp(b));
		S_ObjectSpawner<Transform, M_GenericBullet>.DespawnObject(a);
		// Once despawned, a is the free copy handed out next.
		Assert.Same(a, S_ObjectSpawner<Transform, M_GenericBullet>.SpawnObject(shot));
		Application.LoadLevel("Next");
		Host.Step(1);
		Assert.NotNull(GameObject.Find("M_SpawnerHelper"));
		// After a level load a helper object exists, and the saved component for a is no longer
		// returned.
		Assert.Null(S_ObjectSpawner<Transform, M_GenericBullet>.GetSavedComp(a));
	}

	[Fact]
	public void PoolsReuseTheFirstFreeCopyGrowAndReplaceADestroyedOne()
	{
		Transform puff = Host.Prefab("Puff").transform;
		puff.gameObject.AddComponent<M_Surface>();
		Transform a = S_ObjectSpawner<Transform>.SpawnObject(puff), b = S_ObjectSpawner<Transform>.SpawnObject(puff);
		Assert.NotSame(a, b);
		S_ObjectSpawner<Transform>.DespawnObject(a);
		Assert.Same(a, S_ObjectSpawner<Transform>.SpawnObject(puff));
		S_ObjectSpawner<Transform>.DespawnObject(a);
		// A free copy is destroyed while still in the pool; once the frame passes, spawning must
		// still give a live object.
		Object.Destroy(a.gameObject);
		Host.Step(1);
		// A Unity object converts to false once destroyed, so true here means the pool did not
		// return the dead copy.
		Assert.True((bool)S_ObjectSpawner<Transform>.SpawnObject(puff));
		Transform dust = Host.Prefab("Dust").transform;
		dust.gameObject.AddComponent<EnabledAt>();
		Assert.Equal(Vector3.one, S_ObjectSpawner<Transform>.SpawnObject(dust, Vector3.one, Quaternion.identity).GetComponent<EnabledAt>().at);

		// The pool starts with one prepared copy of the puff.
		O_ObjectSpawner<M_Surface> pool = new O_ObjectSpawner<M_Surface>(puff, 1);
		Transform first = pool.GetTransform();
		// While that copy is active, GetNext makes a new one rather than returning it.
		Assert.NotSame(first, pool.GetNext());
		first.gameObject.SetActive(false);
		// Once first is inactive, GetNext returns it again and switches it on.
		Assert.Same(first, pool.GetNext());
		Assert.True(first.gameObject.activeSelf);
		// GetComponent gives the M_Surface of the copy GetNext last returned, first here.
		Assert.Same(first.GetComponent<M_Surface>(), pool.GetComponent());
	}

	[Fact]
	public void EffectsHideOrGoWhenTheirTimeSoundOrParticlesEnd()
	{
		GameObject mark = new GameObject("Mark"), puff = new GameObject("Puff"), shot = new GameObject("Shot"), flash = new GameObject("Flash");
		M_DespawnObj.Despawn(mark, .5f);
		puff.AddComponent<ParticleSystem>().duration = .25f;
		puff.AddComponent<M_ParticleDespawn>();
		shot.transform.parent = new GameObject("Gun").transform;
		AudioSource sound = shot.AddComponent<AudioSource>();
		sound.clip = new AudioClip("bang", .25f);
		sound.Play();
		shot.AddComponent<M_SoundDespawn>();
		flash.AddComponent<MuzzleDestroyerScript>();
		// Within three frames the muzzle flash object is destroyed outright, not merely hidden.
		Host.Step(3);
		Assert.False((bool)flash);
		Assert.True(puff.activeSelf && shot.activeSelf);
		// After 23 frames, about 0.38 s, the 0.25 s particle system and sound have ended, so both
		// objects are hidden and the shot has been unparented from the gun.
		Host.Step(20);
		Assert.False(puff.activeSelf || shot.activeSelf);
		Assert.Null(shot.transform.parent);
		// The mark's 0.5 s has not yet passed at about 0.38 s.
		Assert.True(mark.activeSelf);
		Host.Step(10);
		// At 33 frames, about 0.55 s, the mark is hidden and its M_DespawnObj component has been
		// removed.
		Assert.False(mark.activeSelf);
		Assert.Null(mark.GetComponent<M_DespawnObj>());

		M_ParticleDamage blood = new GameObject("Hits").AddComponent<M_ParticleDamage>();
		blood.particle = Host.Prefab("Blood");
		blood.count = 2;
		// One frame passes so the component can start before any hit arrives.
		Host.Step(1);
		// Three hits with a count of 2 mean the third one must reuse an existing copy.
		for (int i = 0; i < 3; i++) blood.ParticleDamage(new RaycastHit { point = new Vector3(i, 0, 0) });
		Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("Blood(Clone)").transform.position); // the oldest slot reused
	}
}
