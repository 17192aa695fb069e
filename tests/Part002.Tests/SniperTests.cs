// Part 002's sniper game and its banner-ad client, built as its scenes join the scripts.
using System.Reflection;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

public class SniperTests : Scene
{
	GameObject cam;
	/// <summary>
	/// Slots 0 to 54, two units apart along x; the batch flags on DummyManager raise sets of these
	/// slots.
	/// </summary>
	GameObject[] dummies = new GameObject[55];
	DummyManager manager;
	GameManager hud;
	AudioClip shot = new AudioClip("shot", 0.5f);
	/// <summary>
	/// The DataManager instance is shared by every test, which is why some tests set its counters
	/// before Game runs.
	/// </summary>
	DataManager data = DataManager.getInstance();

	// The game scene: the sniper camera with its fire button and bullet hole, 55 targets in a row
	// (even slots enemies, odd hostages, slots 0-3 on 1-unit rails upwards), the pause and the HUD.
	void Game()
	{
		cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = new AudioClip("music", 100);
		GameObject fire = new GameObject("Fire");
		// Shoot clicks at (1728, 108), 0.9 and 0.1 of a 1920 by 1080 screen, which lands on this
		// fire texture.
		fire.transform.position = new Vector3(0.9f, 0.1f, 0);
		fire.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Sniper1 s = cam.AddComponent<Sniper1>();
		s.fire = fire.AddComponent<GUITexture>();
		s.gunFire = shot;
		// Hits on untagged surfaces get a copy of this hole as a child; tagged targets get none.
		s.untagged = Host.Prefab("Hole");
		for (int i = 0; i < 55; i++)
		{
			GameObject d = dummies[i] = new GameObject("Dummy" + i) { tag = "Target" };
			d.transform.position = new Vector3(2 * i, 0, 10);
			d.AddComponent<BoxCollider>();
			d.AddComponent<CollidableScript>();
			Animation a = d.AddComponent<Animation>();
			// Five-second clips, so a target stays in its current pose for the whole test.
			a.AddClip(new AnimationClip("DummyDown", 5), "DummyDown");
			a.AddClip(new AnimationClip("DummyUp", 5), "DummyUp");
			if (i % 2 == 0) d.AddComponent<EnemyScript>(); else d.AddComponent<HostageScript>();
			if (i < 4)
			{
				RailingEnemy r = d.AddComponent<RailingEnemy>();
				r.startPoint = d.transform.position;
				// Each railed target moves between its start and a point one unit above it.
				r.endPoint = r.startPoint + Vector3.up;
			}
		}
		manager = new GameObject("Dummies").AddComponent<DummyManager>();
		manager.dummyArray = dummies;
		new GameObject("Pause").AddComponent<PauseScript>();
		hud = new GameObject("HUD").AddComponent<GameManager>();
		hud.Terr_killed = new GameObject("T").AddComponent<GUIText>();
		hud.civil_killed = new GameObject("C").AddComponent<GUIText>();
		// One frame lets each script start before the test acts.
		Host.Step();
	}

	// A left press at a screen point, in the second of two frames.
	static void Click(float x, float y)
	{
		// Released for one frame and then held, so each click is a fresh press even when clicks
		// follow each other.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.Release("Mouse0");
		Host.Step();
		Input.Hold("Mouse0");
		Host.Step();
	}

	void Shoot(Vector3 at)
	{
		// The camera is aimed straight at the point, and the click on the fire texture shoots
		// along that line.
		cam.transform.forward = at - cam.transform.position;
		Click(1728, 108);
	}

	bool Up(int slot) { return dummies[slot].animation.IsPlaying("DummyUp"); }

	[Fact]
	public void MenuPlaysShowsControlsAndQuits()
	{
		Host.RegisterScene("Game", () => { });
		new GameObject("Menu").AddComponent<MainMenu>();
		Click(300, 595); // Controls
		Click(300, 770); // Play lies under the controls screen
		// The Play click is covered by the controls screen, so no level is loaded yet.
		Assert.Equal("", Application.loadedLevelName);
		Click(1700, 70); // back
		Click(300, 420); // Quit
		Assert.True(Host.quitRequested);
		Host.quitRequested = false;
		Click(300, 770);
		// After back, Play loads Game.
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void SniperStartsAndHolesAnUntaggedSurface()
	{
		Host.RegisterScene("MainMenuPlay", () => { });
		Time.timeScale = 0;
		Game();
		// Starting the game sets timeScale back to 1 and starts the camera's music.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(cam.audio.isPlaying);
		GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
		wall.transform.position = new Vector3(0, 0, -10);
		cam.transform.forward = Vector3.back;
		// A click away from the fire texture fires nothing, so no hole appears.
		Click(100, 100); // outside the fire button
		Assert.Equal(0, wall.transform.childCount);
		Shoot(wall.transform.position);
		Assert.Same(shot, cam.audio.lastOneShot);
		Assert.Equal("Hole(Clone)", wall.transform.GetChild(0).name);
		// On Android, Escape goes back to the menu scene.
		Host.platform = RuntimePlatform.Android;
		Input.Hold("Escape");
		Host.Step();
		Assert.Equal("MainMenuPlay", Application.loadedLevelName);
	}

	[Fact] // enemy, hostage, an already shot target
	public void ShotsCountEachTargetOnceAndStopItsRail()
	{
		Game();
		manager.dummyBatch_2 = true;
		Host.Step();
		Shoot(dummies[0].transform.position);
		// The second shot at an already shot target is not counted again.
		Shoot(dummies[0].transform.position);
		Shoot(dummies[1].transform.position);
		manager.dummyBatch_3 = true;
		Host.Step();
		Assert.Equal(1, data.enemiesKilled);
		Assert.Equal(1, data.friendliesKilled);
		// Both shot targets have stopped their rails; unshot slot 2 still moves.
		Assert.True(dummies[0].GetComponent<RailingEnemy>()._stopRailing);
		Assert.True(dummies[1].GetComponent<RailingEnemy>()._stopRailing);
		Assert.False(dummies[2].GetComponent<RailingEnemy>()._stopRailing);
		Assert.Equal(0, dummies[0].transform.childCount); // tagged: no hole
	}

	[Fact]
	public void ShotTargetsStayDownWhenTheirBatchRises()
	{
		Game();
		Shoot(dummies[0].transform.position);
		Shoot(dummies[1].transform.position);
		manager.dummyBatch_2 = true;
		Host.Step(2);
		// Targets shot before their batch rises stay down while unshot slot 2 comes up.
		Assert.True(dummies[0].animation.IsPlaying("DummyDown"));
		Assert.True(dummies[1].animation.IsPlaying("DummyDown"));
		Assert.True(Up(2));
	}

	[Fact]
	public void BatchRaisesItsSlotsAndFreesTheRails()
	{
		Game();
		Assert.All(dummies, d => Assert.True(d.animation.IsPlaying("DummyDown")));
		Host.Step(30);
		// Before batch 3 the rail of slot 3 has not moved.
		Assert.Equal(0f, dummies[3].transform.position.y);
		manager.dummyBatch_3 = true;
		Host.Step();
		// The batch clears its own flag once it has run.
		Assert.False(manager.dummyBatch_3);
		// Batch 3 raises slots 8 and 12 but not their neighbours 7 and 13.
		Assert.True(Up(8) && Up(12));
		Assert.False(Up(7) || Up(13));
		Host.Step(90); // 1.5 s: up the rail and half-way back
		Assert.All(new[] { dummies[2], dummies[3] }, d => Assert.InRange(d.transform.position.y, 0.4f, 0.6f));
	}

	[Fact] // batch order, one a frame
	public void SetBatchesRunInOrderOneAFrame()
	{
		Game();
		manager.dummyBatch_9B = true;
		manager.dummyBatch_2 = true;
		Host.Step();
		// Both flags are set in the same frame: batch 2 runs first (slot 0 up, slot 50 not yet),
		// and 9B follows on the next frame, raising slot 54.
		Assert.True(Up(0) && !Up(50));
		Host.Step();
		Assert.True(Up(54));
	}

	[Fact]
	public void HudResetsRunsTheClockAndShowsKills()
	{
		// Left-over values from an earlier game, which starting must reset.
		data.enemiesKilled = 7;
		data.vis_NumGameTimer = 3;
		Game();
		Host.Step(59);
		// One start frame and 59 more make 60 frames, 1 s.
		Assert.Equal(1.0, data.gameTimer, 3);
		Assert.Equal(0, data.vis_NumGameTimer);
		Assert.True(Screen.lockCursor);
		Shoot(dummies[4].transform.position);
		// The enemy at slot 4 counts as the first kill, since the count was reset to 0.
		Assert.Equal("1", hud.Terr_killed.text);
		Assert.Equal("0", hud.civil_killed.text);
	}

	[Fact] // the minute rollover
	public void ClockRollsSixtySecondsIntoAMinute()
	{
		// With one second a frame, the start step plus 58 gives 59 s.
		Host.deltaTime = 1;
		Game();
		Host.Step(58);
		Assert.Equal(59f, data.vis_DecGameTimer);
		Assert.Equal(0, data.vis_NumGameTimer);
		// The 60th second rolls over: the seconds read 0 and the minutes 1.
		Host.Step();
		Assert.Equal(0f, data.vis_DecGameTimer);
		Assert.Equal(1, data.vis_NumGameTimer);
		Assert.Equal(60f, data.gameTimer);
	}

	[Fact] // pause and resume
	public void EscapePausesAndResumes()
	{
		Game();
		Input.Hold("Escape");
		Host.Step();
		Input.Release("Escape");
		float t = data.gameTimer;
		Host.Step(10);
		// Paused: time stopped, cursor freed, and the game clock frozen at t.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Assert.Equal(t, data.gameTimer);
		Input.Hold("Escape");
		// Escape held over two frames resumes the game, and the clock moves again.
		Host.Step(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.True(data.gameTimer > t);
	}

	class Listener : IAdListener { }

	[Fact]
	public void AdFactoryGivesAnAndroidBannerWiredToTheListener()
	{
		Listener l = new Listener();
		// The factory method is static and non-public, so it is reached by reflection.
		object client = typeof(Sniper1).Assembly.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory")
			.GetMethod("GetGoogleMobileAdsBannerClient", BindingFlags.Static | BindingFlags.NonPublic)
			.Invoke(null, new object[] { l });
		// IsType requires exactly the Android banner client, whose listener must be the same
		// instance passed in.
		Assert.Same(l, Assert.IsType<GoogleMobileAds.Android.AndroidBannerClient>(client).listener);
	}
}
