// The first-person kit's agent, motor and buttons, joined as a scene holds them.
using UnityEngine;
using Xunit;

public class MotorTests : Scene
{
	M_Agent_Regular agent;
	Transform player, cam;

	// A floor, the player (agent, controller, camera child) and the desktop controls.
	void Rig()
	{
		// The floor's top face is at y = 0, and the player stands with its origin at y = 1.
		GameObject floor = GameObject.CreatePrimitive(PrimitiveType.Cube);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.transform.localScale = new Vector3(100, 1, 100);
		player = new GameObject("Player").transform;
		player.position = Vector3.up;
		cam = new GameObject("Cam").transform;
		cam.parent = player;
		// The camera sits 0.5 above the player's origin; crouching brings it down to 0.
		cam.localPosition = new Vector3(0, 0.5f, 0);
		agent = player.gameObject.AddComponent<M_Agent_Regular>();
		agent.camInfo.camObj = cam;
		// Camera pitch is held between -60 and 60 degrees, the cap the look test reaches.
		agent.camInfo.minMaxRotation = new Vector2(-60, 60);
		agent.rotatePlayerInfo.thisTrans = player;
		GameObject pad = new GameObject("Pad");
		pad.AddComponent<Btn_DPad>();
		pad.AddComponent<Btn_RotatePlayer>();
		// The desktop controls sit together on one object, apart from the touch buttons.
		pad.AddComponent<Btn_Jump>();
	}

	// A touch button seen by a GUI camera through FPS_Input; its fields are set before it wakes.
	T Btn<T>(System.Action<T> set) where T : Component
	{
		// Each call adds its own input object and GUI camera, so a test uses Btn once.
		new GameObject("Input").AddComponent<FPS_Input>();
		Camera gui = new GameObject("GuiCam").AddComponent<Camera>();
		gui.transform.position = new Vector3(200, 0, 0);
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// The cube stands ten units straight ahead of the GUI camera, so a touch near the screen
		// centre (960, 540) lands on it.
		go.transform.position = new Vector3(200, 0, 10);
		// Inactive until set has filled in the fields, so the button wakes already configured.
		go.SetActive(false);
		T b = go.AddComponent<T>();
		FPS_Input.Button info = (FPS_Input.Button)typeof(T).GetField("btnInfo").GetValue(b);
		info.collider = go.GetComponent<BoxCollider>();
		info.guiCam = gui;
		set(b);
		go.SetActive(true);
		return b;
	}

	void Finger(TouchPhase phase, float x)
	{
		// Every touch uses finger 4, so a test's Began, Moved and Ended are one continuous touch.
		Input.SetTouches(new Touch { fingerId = 4, phase = phase, position = new Vector2(x, 540) });
		Host.Step();
	}

	void Press(string button)
	{
		Input.Hold(button);
		Host.Step();
		// Unlike a release followed by a step, the button stays released from the caller's next
		// step onward.
		Input.Release(button);
	}

	float MovedX(int frames)
	{
		float x = player.position.x;
		Host.Step(frames);
		// Gives the x distance the player covers over the given number of frames.
		return player.position.x - x;
	}

	[Fact]
	public void Move_DesktopAxisWalksAlongTheBodyEasedAndStopsAtZero()
	{
		Rig();
		// Turned 90 degrees, the body's forward is +x, so walking forward shows up as x movement.
		player.rotation = Quaternion.Euler(0, 90, 0);
		float speed = -1;
		System.Action<float> heard = v => speed = v;
		FPS_Events.OnInputSpeed += heard;
		Input.SetAxis("Vertical", 0.5f);
		Host.Step(10);
		float z = player.position.z;
		Assert.Equal(2.5f, MovedX(60), 2); // 0.5 eased to 0.25 of 10 per second, along the body's forward
		FPS_Events.OnInputSpeed -= heard;
		Assert.Equal(0.5f, speed, 3);
		// Nothing moves along world z, so movement follows the body rather than the world axes.
		Assert.Equal(z, player.position.z, 3);
		Input.SetAxis("Vertical", 0);
		// Two frames let the eased input settle before the stop is measured.
		Host.Step(2);
		Assert.Equal(0, MovedX(30), 3);
	}

	[Fact]
	public void Move_MobileDragFromThePressPointWalksAndReleaseStops()
	{
		Host.platform = RuntimePlatform.Android;
		Rig();
		GameObject stick = new GameObject("Stick");
		stick.SetActive(false);
		// With a 100 px radius, a 50 px drag is half the full stick.
		Btn<Btn_DPad>(d => { d.dPadBtn.radiusForDPad = 100; d.dPadBtn.joystickGraphic = stick.transform; });
		Host.Step(5);
		Finger(TouchPhase.Began, 990);
		// The stick graphic appears on press and hides again on release.
		Assert.True(stick.activeSelf);
		float x = player.position.x;
		for (int i = 0; i < 60; i++) Finger(TouchPhase.Moved, 1040);
		Finger(TouchPhase.Ended, 1040);
		Assert.InRange(player.position.x - x, 2.4f, 2.55f); // 50 px of 100 is 0.5, eased to 2.5 per second
		Assert.False(stick.activeSelf);
		Assert.Equal(0, MovedX(30), 3);
	}

	[Fact]
	public void Look_MouseTurnsTheBodyAndPitchesTheCameraWithinItsLimit()
	{
		Rig();
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 1);
		Host.Step(2);
		Assert.Equal(0.5f, player.forward.x, 3); // 15 degrees a frame, unlimited
		Assert.Equal(0.5f, cam.forward.y, 3); // 15 a frame too, one to one
		// Five frames at 15 degrees would be 75 degrees of pitch, but it stops at 60.
		Host.Step(3);
		Assert.Equal(Mathf.Sin(60 * Mathf.Deg2Rad), cam.forward.y, 3); // held at 60 up
		agent.rotatePlayerInfo.minMaxRotation = new Vector2(-20, 20);
		Input.SetAxis("Mouse X", -1);
		// Yaw is first clamped to 20, and three frames of -15 degrees would take it to -25, so it
		// stops at -20.
		Host.Step(3);
		Assert.Equal(Mathf.Sin(-20 * Mathf.Deg2Rad), player.forward.x, 3); // held at the lower limit
	}

	[Fact]
	public void Jump_HeldJumpPushesOnlyFromTheGroundAndLands()
	{
		Rig();
		// Five frames let the controller settle on the floor before the jump.
		Host.Step(5);
		Input.Hold("Jump");
		Host.Step(20);
		Assert.InRange(player.position.y, 1.7f, 2f); // one push; pushing again in the air would pass 2.3
		Input.Release("Jump");
		// After release the player falls back and rests at y = 1.
		Host.Step(60);
		Assert.Equal(1, player.position.y, 3);
	}

	[Fact]
	public void Sprint_TouchRaisesTheAgentsSpeedAndReleaseRestoresIt()
	{
		Host.platform = RuntimePlatform.Android;
		Rig();
		Btn<Btn_Sprint>(s => { s.agent = agent; s.newSprintSpeed = 25; });
		Host.Step();
		Finger(TouchPhase.Began, 960);
		// While the touch lasts the motor's forward speed is 25; on release it returns to the
		// agent's 10.
		Assert.Equal(25, agent.motor.movement.maxForwardSpeed);
		Finger(TouchPhase.Ended, 960);
		Assert.Equal(10, agent.motor.movement.maxForwardSpeed);
	}

	[Fact]
	public void Crouch_EasesDownSwapsTheMotorAndStandsOnlyWithNothingOverhead()
	{
		Rig();
		GameObject go = new GameObject("Crouch");
		MeshRenderer shown = go.AddComponent<MeshRenderer>();
		Btn_Crouch btn = go.AddComponent<Btn_Crouch>();
		Material down = new Material(), up = new Material();
		btn.crouchBtn.crouchingGraphic = down;
		btn.crouchBtn.standingGraphic = up;
		O_CrouchControl cc = btn.crouchControl;
		cc.playerObj = player;
		cc.mainObj = cam;
		// The crouch control resizes the player's own CharacterController.
		cc.contr = player.GetComponent<CharacterController>();
		btn.crouchMotor.movement.maxForwardSpeed = 2;
		Host.Step(2);
		Press("Crouch");
		Host.Step(30);
		// Crouched: controller height 1, camera at the player's origin, and the body lowered to
		// 0.5 so it still rests on the floor.
		Assert.Equal(1, cc.contr.height, 3);
		Assert.Equal(0, cam.localPosition.y, 3);
		Assert.Equal(0.5f, player.position.y, 3);
		Assert.Same(down, shown.material);
		Input.SetAxis("Horizontal", 1);
		Host.Step(2);
		Assert.Equal(1, MovedX(30), 2); // the crouch motor's 2 per second
		GameObject roof = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// The roof's underside is at 1.5, below where a standing 2-unit controller would reach, so
		// the stand must be refused.
		roof.transform.position = new Vector3(0, 2, 0);
		roof.transform.localScale = new Vector3(100, 1, 1);
		Press("Crouch");
		Host.Step(10);
		Assert.Equal(1, cc.contr.height, 3);
		Assert.Same(down, shown.material);
		// Once the roof is switched off, the next crouch press stands the player up.
		roof.SetActive(false);
		Press("Crouch");
		Host.Step(30);
		Assert.Equal(2, cc.contr.height, 3);
		Assert.Equal(0.5f, cam.localPosition.y, 3);
		Assert.Equal(1, player.position.y, 3);
		Assert.Same(up, shown.material);
		Assert.Equal(5, MovedX(30), 2); // the agent's own motor again
	}

	[Fact]
	public void Water_SwimsAlongTheCameraInsideAndWalksAgainOutside()
	{
		Rig();
		player.gameObject.AddComponent<M_CheckInWater>().camObj = cam;
		GameObject water = GameObject.CreatePrimitive(PrimitiveType.Cube);
		water.name = "Water";
		water.GetComponent<BoxCollider>().isTrigger = true;
		// The water box spans z 5 to 8 and y 0 to 10, just ahead of the player.
		water.transform.position = new Vector3(0, 5, 6.5f);
		water.transform.localScale = new Vector3(20, 10, 3);
		Input.SetAxis("Mouse Y", 1); // looking 60 degrees up
		Input.SetAxis("Vertical", 1);
		Host.Step(60);
		// Inside the water the player rises while heading along the camera's upward pitch.
		Assert.InRange(player.position.y, 2.5f, 4f); // rising along the camera, no gravity
		Assert.InRange(player.position.z, 5f, 7f);
		Host.Step(240);
		Assert.Equal(1, player.position.y, 3); // out of the far side: fell, landed, walks on
		Assert.True(player.position.z > 20);
	}

	[Fact]
	public void Ladder_ClimbsLookingLevelDescendsLookingDownAndLetsGoSteppingAway()
	{
		Rig();
		GameObject ladder = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ladder.name = "Ladder";
		// The ladder spans z 2.5 to 3.5 and x -1 to 1, right in the player's path.
		ladder.transform.position = new Vector3(0, 5, 3);
		ladder.transform.localScale = new Vector3(2, 10, 1);
		Input.SetAxis("Vertical", 1);
		Host.Step(60);
		// The player is held against the ladder at z = 2 while climbing.
		Assert.Equal(2, player.position.z, 3);
		Assert.True(player.position.y > 3); // 3 per second up
		Input.SetAxis("Mouse Y", -1);
		Host.Step();
		float y = player.position.y;
		Host.Step(30);
		// Looking down while pressing forward moves down instead: 30 frames at 3 per second is 1.5
		// units.
		Assert.Equal(y - 1.5f, player.position.y, 2);
		Input.SetAxis("Vertical", -1);
		Host.Step(90);
		Assert.Equal(1, player.position.y, 3); // off the ladder, back on the floor
		// Backing off at Vertical -1 leaves the ladder, lands on the floor, and keeps walking back
		// past z = -5.
		Assert.True(player.position.z < -5);
	}

	[Fact]
	public void PushAndHealth_WalkingShovesALooseBodySidewaysAndDamageLowersHealth()
	{
		Rig();
		GameObject box = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// The loose box is three units ahead, in the player's forward path.
		box.transform.position = new Vector3(0, 1, 3);
		Rigidbody body = box.AddComponent<Rigidbody>();
		Input.SetAxis("Vertical", 1);
		Host.Step(30);
		Assert.Equal(0, body.velocity.y);
		// The shove is horizontal only: no vertical velocity and 2 along z.
		Assert.Equal(2, body.velocity.z, 2);
		Assert.True(box.transform.position.z > 3.3f);
		int told = 0;
		System.Action<int> heard = h => told = h;
		FPS_Events.OnChangePlayerHealth += heard;
		agent.playerStats.TakeDamage(new O_DamageObj { damageInfo = { damage = 30 } });
		FPS_Events.OnChangePlayerHealth -= heard;
		// 30 damage takes health from 100 to 70, and the event reports the new value.
		Assert.Equal(70, agent.playerStats.healthPoints);
		Assert.Equal(70, told);
	}
}
