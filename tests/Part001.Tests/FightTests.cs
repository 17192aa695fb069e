/*
 * Drives part 001's combat scripts frame by frame through the test host and checks their effects
 * on the scene. The gun spawns bullets; a bullet aims along the main camera, lands on what it
 * strikes and alerts the enemies near a struck one; the missile does the same for enemies within
 * 100 and explodes on terrain. Alerted enemies start a repeating attack, walk to their point, fire
 * lasers when facing the player, and die after four hits. The remaining tests cover the headshot
 * link, the laser hitting the player, the zoom toggle, group spawning and the timed destroy. Each
 * test starts from a reset host through the Scene base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static B;

public class FightTests : Scene
{
	/// <summary>
	/// Attack is the method an alerted enemy keeps repeating, so IsInvoking on it shows whether the
	/// enemy is alerted; Death is the clip name exactly as the builders add it.
	/// </summary>
	const string Attack = "callForAttack", Death = "Daying_on_back";

	[Fact]
	public void GunSpawnsTheBulletAtItsPoseOncePerFireRateWhileFire1IsHeld()
	{
		// The gun is posed off the origin and turned 45° so that matching the spawn pose proves
		// the shot copies both position and rotation.
		GameObject g = Go("Gun", V(1, 2, 3));
		g.transform.rotation = Quaternion.Euler(0, 45, 0);
		g.AddComponent<FireGun>().bulletfire = Host.Prefab("shot");
		List<float> times = new List<float>();
		Input.Hold("Fire1");
		// Release at step 90 is 1.5 s at the 1/60 s step implied by the five-second destroy test,
		// so only shots near 0.1 s and 1.1 s fit and a third never comes.
		for (int i = 0; i < 150; i++)
		{
			if (i == 90) Input.Release("Fire1");
			Host.Step();
			GameObject s = GameObject.Find("shot(Clone)");
			if (!s) continue;
			times.Add(Time.time);
			Assert.Equal(g.transform.position, s.transform.position);
			Assert.Equal(g.transform.rotation, s.transform.rotation);
			// Renaming the seen clone stops a later Find from returning it again, so each entry in
			// times is a new shot.
			s.name = "seen";
		}
		Assert.Equal(2, times.Count);
		Assert.InRange(times[0], .1f, .12f);
		Assert.InRange(times[1] - times[0], 1, 1.02f);
	}

	/// <summary>
	/// Both enemies stand 20 ahead of the player; the second is moved apart units along x to probe
	/// the alert range.
	/// </summary>
	static Enemy[] Pair(float apart) { return new[] { Foe("Enemy1", V(0, 0, 20)), Foe("Enemy2", V(apart, 0, 20)) }; }

	[Fact]
	public void BulletFliesToTheAimAndAlertsTheEnemiesNearTheStruckOne()
	{
		// hit is static and outlives earlier tests, so it is cleared before this test reads it.
		Bullet.hit = false;
		Transform cam = Rig(21); // as many slots as Start fills; with no Enemy2, its slot stays empty
		Enemy[] e = { Foe("Enemy1", V(0, 0, 20)), Foe("Enemy3", V(25, 0, 20)) };
		Box("ground", V(0, -10, 0), "ground", 10);
		// Pitched 90° down, the aim meets the ground box, centred at y -10 and sized 10, at its
		// top face y -5.
		cam.rotation = Quaternion.Euler(90, 0, 0);
		Fire();
		Host.Step();
		Assert.Equal(V(0, -5, 0), GameObject.Find("bullet(Clone)").transform.position);
		// A ground strike removes the bullet but neither sets hit nor alerts anyone.
		Host.Step();
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Assert.False(Bullet.hit || e[0].IsInvoking(Attack));
		cam.rotation = Quaternion.identity;
		Fire();
		Host.Step(2);
		Assert.Null(GameObject.Find("bullet(Clone)"));
		// Enemy3 stands 25 from the struck Enemy1 and is alerted too; the next test shows that 30
		// apart is not.
		Assert.True(Bullet.hit && e[0].IsInvoking(Attack) && e[1].IsInvoking(Attack));
		cam.rotation = Quaternion.Euler(-90, 0, 0); // nothing within range
		Fire();
		Host.Step();
		// With nothing struck, the bullet moves 1000 along the aim, straight up from the camera at
		// the origin.
		Assert.Equal(1000, GameObject.Find("bullet(Clone)").transform.position.y, 2);
	}

	[Fact]
	public void BulletLeavesAnEnemyAtFrndrangeAlone()
	{
		Rig();
		Enemy[] e = Pair(30);
		Fire();
		Host.Step(2);
		Assert.True(e[0].IsInvoking(Attack));
		Assert.False(e[1].IsInvoking(Attack));
	}

	[Fact]
	public void MissileAlertsTheEnemiesWithin100AndExplodesOnTerrain()
	{
		Transform cam = Rig();
		// Enemy2 is about 82 away and enemy5 about 54, but enemy3 is raised 100 and set 20 ahead,
		// which puts it just past 100, so it is the live enemy left out.
		Enemy[] e = { Foe("enemy1", V(0, 0, 20)), Foe("enemy2", V(80, 0, 20)), Foe("enemy3", V(0, 100, 20)), Foe("enemy4", V(-200, 0, 20)), Foe("enemy5", V(50, 0, 20)) };
		Object.Destroy(e[3].gameObject); // gone before the missile starts: its slot stays empty
		Host.Step();
		GameObject m = Host.Prefab("missile");
		m.AddComponent<BoxCollider>();
		m.AddComponent<Rigidbody>();
		missile ms = m.AddComponent<missile>();
		// One slot per enemy placed above.
		ms.enemy = new GameObject[5];
		ms.explossion = Host.Prefab("boom");
		Object.Instantiate(m);
		Host.Step(3);
		Assert.Null(GameObject.Find("missile(Clone)"));
		Assert.Equal(new[] { true, true, false, false, true }, e.Select(f => f && f.IsInvoking(Attack)));
		// Striking an enemy removes the missile without spawning the explosion.
		Assert.Null(GameObject.Find("boom(Clone)"));
		Box("terrain", V(0, -10, 0), "terrain", 10);
		cam.rotation = Quaternion.Euler(90, 0, 0);
		Object.Instantiate(m);
		Host.Step(3);
		Assert.Null(GameObject.Find("missile(Clone)"));
		// Over terrain the explosion appears at the hit point, the terrain box's top face.
		Assert.Equal(V(0, -5, 0), GameObject.Find("boom(Clone)").transform.position);
		cam.rotation = Quaternion.Euler(-90, 0, 0); // nothing within range
		Object.Instantiate(m);
		Host.Step(2);
		Assert.Equal(1000, GameObject.Find("missile(Clone)").transform.position.y, 2);
	}

	[Fact]
	public void AlertedEnemyTurnsToThePlayerWalksToItsPointAndFiresThere()
	{
		Rig(1);
		Enemy e = Foe("Enemy1", V(0, 0, 20));
		// Turned to face +x, the enemy has to rotate before it can face the player at the origin.
		e.transform.rotation = Quaternion.Euler(0, 90, 0);
		e.point.transform.position = V(0, 0, 10);
		Host.Step();
		e.SendMessage("callRotate");
		Host.Step();
		Assert.True(e.animation.IsPlaying("Walking"));
		e.SendMessage("callRotate"); // a second alert adds no second repeat
		float z = e.transform.position.z;
		Host.Step(12);
		Assert.Equal(z - 1, e.transform.position.z, 3); // 5 a second
		Host.Step(118);
		// 130 steps, just over 2 s, cover the 10 units to the point at 5 a second, and it stops
		// there.
		Assert.Equal(V(0, 0, 10), e.transform.position);
		Assert.True(e.animation.IsPlaying("Fire_standing"));
		// Facing -z means facing the player at the origin, so the dot product with back nears 1.
		Assert.InRange(Vector3.Dot(e.transform.forward, Vector3.back), .9f, 1);
		e.SendMessage("Dest");
		Host.Step();
		Assert.Null(GameObject.Find("Enemy1"));
	}

	[Fact]
	public void ShootFireSpawnsTheLazerOnlyWhenFacingThePlayerAfterTheCooldown()
	{
		Rig(1);
		Enemy e = Foe("Enemy1", V(0, 0, 20));
		// At 182° the enemy is 2° off facing the player; the 180.3° turn below is close enough.
		e.transform.rotation = Quaternion.Euler(0, 182, 0);
		Host.Step();
		e.SendMessage("callRotate");
		Host.Step();
		e.SendMessage("shootFire");
		Assert.Null(GameObject.Find("lazer(Clone)"));
		e.transform.rotation = Quaternion.Euler(0, 180.3f, 0);
		Host.Step();
		e.SendMessage("shootFire");
		GameObject l = GameObject.Find("lazer(Clone)");
		Assert.Equal(e.transform.position, l.transform.position);
		l.name = "seen";
		// A second call in the same frame is held back by the cooldown.
		e.SendMessage("shootFire");
		Assert.Null(GameObject.Find("lazer(Clone)"));
		// 31 steps, just over half a second, are enough for the cooldown to pass.
		Host.Step(31);
		e.SendMessage("shootFire");
		Assert.NotNull(GameObject.Find("lazer(Clone)"));
	}

	[Fact]
	public void TheFourthBulletHitKillsTheEnemyAndStopsItsRepeat()
	{
		Rig(1);
		Enemy e = Foe("Enemy1", V(0, 0, 20));
		for (int i = 0; i < 4; i++)
		{
			Assert.False(e.animation.IsPlaying(Death));
			// The first hit starts the repeating attack, so only before it is the enemy not
			// invoking.
			Assert.Equal(i > 0, e.IsInvoking(Attack));
			Fire();
			Host.Step(2);
		}
		Assert.True(e.animation.IsPlaying(Death));
		Assert.False(e.IsInvoking(Attack));
		// A dead enemy ignores new alerts.
		e.SendMessage("callRotate"); // the dead stay down
		Assert.False(e.IsInvoking(Attack));
	}

	[Fact]
	public void HeadShotKillsItsBody()
	{
		Rig();
		Animation body = Anim(Go("body", V(0, 0, 22)));
		// Only the head has a collider and it stands in the line of fire, with the body 2 units
		// behind it, so the shot hits the head, which kills the body through gm.
		Box("head", V(0, 0, 20)).AddComponent<HeadShot>().gm = body.gameObject;
		body.Play("Walking");
		Fire();
		Host.Step(2);
		Assert.True(body.IsPlaying(Death));
		Assert.False(body.IsPlaying("Walking"));
	}

	[Fact]
	public void LazerHitRemovesTheLazerAndKillsThePlayer()
	{
		GameObject p = Box("Player", Vector3.zero, "Player");
		Animation a = Anim(p);
		p.AddComponent<NewBehaviourScript>();
		a.Play("Idle");
		GameObject l = Host.Prefab("lazer");
		l.tag = "lazer";
		l.transform.position = V(0, 0, 10);
		l.AddComponent<BoxCollider>();
		// Starting 10 ahead at 60 units a second, the laser reaches the player box's face at z 1
		// in about nine steps, within the twelve run.
		l.AddComponent<Rigidbody>().velocity = V(0, 0, -60);
		Object.Instantiate(l);
		Host.Step(12);
		Assert.Null(GameObject.Find("lazer(Clone)"));
		Assert.True(a.IsPlaying(Death));
		Assert.False(a.IsPlaying("Idle"));
	}

	[Fact]
	public void RightClicksFlipTheZoom()
	{
		Camera cam = Go("Camera", Vector3.zero, "MainCamera").AddComponent<Camera>();
		cam.fieldOfView = 40;
		Zoom z = new GameObject("zoom").AddComponent<Zoom>();
		z.nearZoom = new GameObject("near").AddComponent<GUITexture>();
		z.farZoom = new GameObject("far").AddComponent<GUITexture>();
		z.farZoom.active = false;
		z.cam = cam;
		Input.Hold("Mouse1");
		// Holding the button over two steps flips the zoom once, from 40 to 60 with the far
		// texture shown, so it acts on the press, not while held.
		Host.Step(2);
		Assert.Equal(60, cam.fieldOfView);
		Assert.False(z.nearZoom.active || !z.farZoom.active);
		Input.Release("Mouse1");
		Host.Step();
		Input.Hold("Mouse1");
		Host.Step();
		// A fresh press after the release flips it back to the near view at 15.
		Assert.Equal(15, cam.fieldOfView);
		Assert.True(z.nearZoom.active && !z.farZoom.active);
	}

	[Fact]
	public void GroupsSpawnsGroup1OnceAtItsPlace()
	{
		Groups g = new GameObject("groups").AddComponent<Groups>();
		g.group1 = Host.Prefab("group1");
		g.group1.transform.rotation = Quaternion.Euler(0, 30, 0);
		Host.Step();
		GameObject c = GameObject.Find("group1(Clone)");
		Assert.Equal(V(572.2715f, 717.9536f, 688.7454f), c.transform.position);
		// The clone ignores the prefab's 30° turn and always spawns unrotated at this fixed spot.
		Assert.Equal(Quaternion.identity, c.transform.rotation);
		c.name = "seen";
		Host.Step(3);
		// Three more steps bring no second clone, so group1 spawns once.
		Assert.Null(GameObject.Find("group1(Clone)"));
	}

	[Fact]
	public void DestroyASTRemovesItsObjectFiveSecondsAfterStart()
	{
		GameObject g = new GameObject("ast");
		g.AddComponent<DestroyAST>();
		Host.Step(300);
		// 300 steps are exactly five seconds, and the object is still present until the steps
		// after.
		Assert.NotNull(GameObject.Find("ast"));
		Host.Step(2);
		Assert.Null(GameObject.Find("ast"));
	}
}
