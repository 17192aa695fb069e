// The first-person kit's agents, buttons, animation helpers, sway, vehicle motor and screen helpers.
using System;
using UnityEngine;
using Xunit;
using static KitRig;
using Object = UnityEngine.Object;

/// <summary>A game's button fills the blank sheet's hooks; this one notes which ones the agent called.</summary>
public class NotingBtn : Btn_BlankSheet
{
	/// <summary>
	/// Each hook appends a letter, with the mouse button number after m, so the log records which
	/// hooks ran and in what order.
	/// </summary>
	public string log = "";
	public override void OnKeyboardDown() { log += "k"; }
	public override void MouseClickDown(int b) { log += "m" + b; }
	public override void OnTouchDown(Touch t) { log += "d"; }
	public override void OnTouchUp(Touch t) { log += "u"; }
}

public class KitAgentTests : Scene
{
	[Fact]
	public void AllInOneAgentLooksMovesFiresCrouchesAndJumpsFromKeysAndMouse()
	{
		M_AgentControl a = AllInOne();
		M_RegularGun gun = a.GetComponentInChildren<M_RegularGun>();
		CharacterController cc = a.GetComponent<CharacterController>();
		Input.SetAxis("Mouse X", 6); Input.SetAxis("Mouse Y", 2);
		// In one step, 6 units of Mouse X turn the body to 90° yaw and 2 units of Mouse Y tilt the
		// camera to 330, that is -30°, 15° per unit.
		Host.Step(1);
		// On the default platform the touch d-pad is hidden.
		Assert.False(a.dPad.gameObject.activeSelf);
		Assert.Equal(90, a.transform.eulerAngles.y, 2);
		Assert.Equal(330, a.camObj.localEulerAngles.x, 2);
		Input.SetAxis("Mouse X", 0); Input.SetAxis("Mouse Y", 0); Input.SetAxis("Vertical", 1); Input.Hold("Mouse0");
		Host.Step(10);
		// Facing 90° yaw, forward input moves the agent along +x only.
		Assert.True(a.transform.position.x > 1 && Math.Abs(a.transform.position.z) < .01f);
		Assert.True(gun.weaponInfo.fireCounter > 0);
		Input.SetAxis("Vertical", 0); Input.Hold("C");
		Host.Step(10);
		// Holding C shrinks the controller below 1.1 and lowers the camera's parent.
		Assert.True(cc.height < 1.1f && a.camObj.parent.localPosition.y < .05f);
		float y = a.transform.position.y;
		Input.Hold("Jump");
		Host.Step(5);
		Assert.True(a.transform.position.y > y + .1f);
		Input.Release("Jump");
		Host.Step(30);
		y = a.transform.position.y;
		// A ladder one unit to the side lets forward input climb, raising y.
		Obj("Ladder").AddComponent<BoxCollider>().transform.position = a.transform.position + new Vector3(1, 0, 0);
		Input.SetAxis("Vertical", 1);
		Host.Step(10);
		Assert.True(a.GetComponent<M_CharacterMotor>().ladder.onLadder && a.transform.position.y > y + .3f);
		Assert.Equal(1, a.SwitchWeapon());
		// With two guns, switching returns the new index and wraps from 1 back to 0.
		Assert.Equal(0, a.SwitchWeapon());
		a.DisableFPS();
		Assert.False(a.camObj.GetComponent<M_RegularCamera>().enabled);
	}

	[Fact]
	public void ComputerHidesTouchPadsAndMobileShowsThemAndTouchesDriveTheAgent()
	{
		M_AgentControl a = AllInOne();
		M_RegularGun gun = a.GetComponentInChildren<M_RegularGun>();
		Input.SetTouches(T(0, TouchPhase.Began, 100, 100));
		Host.Step(1);
		Input.SetTouches(T(0, TouchPhase.Moved, 200, 100));
		Host.Step(2);
		Assert.False(a.fireBtn.gameObject.activeSelf);
		// Off mobile, touches neither move the agent nor show the fire button.
		Assert.Equal(Vector3.zero, a.transform.position);

		Host.platform = RuntimePlatform.Android;
		a.EnableFPS();
		Assert.True(a.fireBtn.gameObject.activeSelf && a.dPad.gameObject.activeSelf);
		Assert.False(a.joystickGraphic.renderer.enabled);
		// Finger 1 lands on the d-pad, 2 on open screen for looking, 3 on fire and 4 on crouch.
		Input.SetTouches(T(1, TouchPhase.Began, 100, 100), T(2, TouchPhase.Began, 960, 700), T(3, TouchPhase.Began, 1800, 100), T(4, TouchPhase.Began, 1800, 400));
		Host.Step(1);
		Assert.True(a.joystickGraphic.renderer.enabled);
		for (int i = 0; i < 5; i++)
		{
			Input.SetTouches(T(1, TouchPhase.Moved, 200, 100), T(2, TouchPhase.Moved, 960, 700, 60), T(3, TouchPhase.Stationary, 1800, 100));
			Host.Step(1);
			// With fire rate 0 the held fire finger shoots every step, so the counter tracks
			// Time.time.
			Assert.Equal(Time.time, gun.weaponInfo.fireCounter);
		}
		// Five drags of 60 pixels turn the agent 50°, 10° per step.
		Assert.Equal(50, a.transform.eulerAngles.y, 2);
		Assert.True(a.transform.position.x > .3f);
		Assert.True(a.GetComponent<CharacterController>().height < 1.1f);
		Input.SetTouches(T(1, TouchPhase.Ended, 200, 100));
		Host.Step(1);
		Assert.False(a.joystickGraphic.renderer.enabled);
		Vector3 p = a.transform.position;
		Host.Step(5);
		// Once the d-pad finger ends, the joystick hides and the agent stops moving.
		Assert.Equal(p.x, a.transform.position.x, 4);
		Assert.Equal(p.z, a.transform.position.z, 4);
	}

	[Fact]
	public void GenericAgentRoutesInputToButtonsAndItsControlsActOnItsEvents()
	{
		Ground();
		Camera gc = GuiCam();
		GameObject pf = Host.Prefab("Agent");
		Transform cam = Obj("Cam", pf.transform).transform;
		RCam(cam); RGun(cam); RGun(cam);
		pf.AddComponent<M_CharacterMotor>();
		M_GenericAgent proto = pf.AddComponent<M_GenericAgent>();
		// The noting button sits on a pad at the touch point (100, 100) in front of the GUI
		// camera.
		GameObject b = Pad(100, 100, pf.transform).gameObject;
		b.AddComponent<NotingBtn>().Reset();
		b.GetComponent<NotingBtn>().btnInfo.buttonName = "Use";
		GameObject plain = Obj("Plain", pf.transform);
		plain.transform.position = new Vector3(500, 500, -4900);
		plain.AddComponent<MeshRenderer>();
		plain.AddComponent<M_GenericButton>().Reset();
		proto.btnSetup.guiCam = gc;
		// Reset runs on the prefab, and after Instantiate the plain button's agent reference
		// points to the clone's agent.
		proto.Reset();
		GameObject go = (GameObject)Object.Instantiate(pf);
		M_GenericAgent a = go.GetComponent<M_GenericAgent>();
		NotingBtn nb = go.GetComponentInChildren<NotingBtn>();
		M_GenericButton pb = go.transform.Find("Plain").GetComponent<M_GenericButton>();
		Assert.True(pb.btnInfo.agent == a && pb.btnInfo.colBtn is BoxCollider && pb.btnInfo.isEnabled);
		a.OnAgentUpdate += a.KeyboardInput;
		// The agent raises OnAgentUpdate, and the test subscribes the input handlers itself.
		a.OnAgentUpdate += a.FingerInput;

		Input.Hold("Use"); Input.Hold("Mouse0"); Input.SetTouches(T(7, TouchPhase.Began, 100, 100));
		Host.Step(1);
		Assert.Equal(7, nb.btnInfo.fingerId);
		Input.SetTouches(T(7, TouchPhase.Ended, 100, 100));
		Host.Step(1);
		// The Use key, mouse button 0, finger down and finger up each call their hook once.
		Assert.Equal("km0du", nb.log);
		// After the touch ends, the finger id goes back to 1111.
		Assert.Equal(1111, nb.btnInfo.fingerId);

		O_AgentControls ac = new O_AgentControls { camObj = go.transform.Find("Cam") };
		ac.Init(a.info);
		Assert.Equal(O_AgentControls.ControlType.Computer, ac.controlType);
		Obj("Ladder").AddComponent<BoxCollider>().transform.position = new Vector3(1.5f, 0, 0);
		a.InputRotationVector(new Vector3(90, 30, 0));
		a.InputMovementVector(new Vector3(0, 0, 1));
		// The rotation vector's 30 lands as a -30° camera pitch, shown as 330.
		Assert.Equal(330, ac.camObj.localEulerAngles.x, 2);
		Host.Step(10);
		M_CharacterMotor m = go.GetComponent<M_CharacterMotor>();
		// Forward input carries the agent into the ladder at x 1.5; it climbs, and the ladder
		// keeps the -30 pitch as CamRot.
		Assert.True(m.ladder.onLadder && go.transform.position.y > .25f);
		Assert.Equal(-30, m.ladder.CamRot, 3);

		M_GenericGun g0 = ac.weaponControls.currentGun;
		Assert.Equal(1, ac.weaponControls.SwitchWeapon());
		// SwitchWeapon returns the new index at once, but the current gun stays the same until the
		// old one has moved out.
		Assert.Same(g0, ac.weaponControls.currentGun);
		// The Out clip lasts 0.5 s, 30 steps, so 40 steps let the swap finish.
		Host.Step(40);
		Assert.Same(ac.weaponControls.guns[1], ac.weaponControls.currentGun);

		pb.SwitchToComputerControlled();
		Assert.False(pb.btnInfo.meshRend.enabled);
		// Without a renderer, enabling and disabling still update isEnabled.
		M_GenericButton bare = Obj("Bare").AddComponent<M_GenericButton>(); // no renderer
		bare.Reset();
		bare.EnableBtn();
		Assert.True(bare.btnInfo.isEnabled);
		bare.DisableBtn();
		Assert.False(bare.btnInfo.isEnabled);
		O_Modifier got = null;
		a.OnModify += x => got = x;
		O_CharContModifier mod = new O_CharContModifier();
		mod.Init(a);
		a.Modify(mod);
		// Modify raises OnModify with a modifier carrying the agent's instance id.
		Assert.Equal(a.GetInstanceID(), got.instanceId);
		Host.platform = RuntimePlatform.Android;
		O_AgentControls phone = new O_AgentControls { controlType = O_AgentControls.ControlType.Computer, camObj = ac.camObj };
		phone.Init(a.info);
		// On Android, Init switches the controls to Mobile even when they are preset to Computer.
		Assert.Equal(O_AgentControls.ControlType.Mobile, phone.controlType);
	}

	[Fact]
	public void GunClipsFollowSpeedRangeAndNamesAndWeaponAnimationBlendsIdleMoveAndFire()
	{
		Animation an = Gun().GetComponent<Animation>();
		Animation arms = Obj("Arms").AddComponent<Animation>();
		O_WeaponAnimation wa = new O_WeaponAnimation { movementAnimObj = arms, weaponAnimObj = arms, w_Idle = Clip("wIdle"), w_Move = Clip("wMove"), w_Fire = Clip("wFire"), w_MoveIn = Clip("wIn"), w_MoveOut = Clip("wOut") };
		wa.Init();
		wa.Enable();
		Obj("Switch").AddComponent<Btn_SwitchWeapon>();
		Obj("DPad").AddComponent<Btn_DPad>();
		Obj("Fire").AddComponent<Btn_Fire>();
		Host.Step(2);
		Assert.True(an.IsPlaying("Idle") && !an.IsPlaying("Walk") && arms.IsPlaying("wIdle") && !arms.IsPlaying("wMove"));
		Input.SetAxis("Vertical", 1); Input.SetAxis("Horizontal", 1);
		Host.Step(1);
		Assert.True(an.IsPlaying("Run") && !an.IsPlaying("Walk") && arms.IsPlaying("wMove"));
		// With both axes at 1 the speed is √2, about 1.4142, in Run's 1–2 range; speedEffect sets
		// the clip speed to it.
		Assert.Equal(1.4142f, an["Run"].speed, 3);
		Assert.Equal(1.4142f, arms["wMove"].speed, 3);
		Input.Hold("Fire");
		Host.Step(1);
		// Holding Fire switches both the gun and the arms to their fire clips.
		Assert.True(an.IsPlaying("Fire") && arms.IsPlaying("wFire"));
		wa.Disable();
	}

	[Fact]
	public void SwayIsPushedOffItsTargetByInputAndSettlesBack()
	{
		GameObject co = Obj("Cam");
		// The camera object is off while RCam wires its spring, so the camera script wakes with
		// its fields already set.
		co.SetActive(false);
		M_RegularCamera cam = RCam(co.transform);
		co.SetActive(true);
		Gun_Regular gun = Gun();
		Obj("Switch").AddComponent<Btn_SwitchWeapon>();
		Obj("DPad").AddComponent<Btn_DPad>();
		Obj("Look").AddComponent<Btn_RotatePlayer>();
		Host.Step(2);
		Input.SetAxis("Horizontal", 1); Input.SetAxis("Mouse X", 1);
		Host.Step(2);
		O_Spring.SimpleSpring[] springs = { cam.simpleSpring, gun.simpleSpring };
		foreach (O_Spring.SimpleSpring s in springs)
		{
			// Sideways and look input push each sway behind its target: lower x and negative yaw.
			Assert.True(s.trans.position.x < s.targetTrans.position.x - .001f);
			Assert.True(Mathf.DeltaAngle(s.targetTrans.eulerAngles.y, s.trans.eulerAngles.y) < -.1f);
		}
		Input.SetAxis("Horizontal", 0); Input.SetAxis("Mouse X", 0);
		Host.Step(120);
		foreach (O_Spring.SimpleSpring s in springs)
		{
			// After 120 idle steps, two seconds, each sway is back on its target.
			Assert.True(Vector3.Distance(s.trans.position, s.targetTrans.position) < 1e-4f);
			Assert.True(Math.Abs(Mathf.DeltaAngle(s.targetTrans.eulerAngles.y, s.trans.eulerAngles.y)) < .01f);
		}
	}

	[Fact]
	public void VehicleDrivesFrontOrAllWheelsAndTurnsTheirMeshesByRpm()
	{
		M_VehicleMotor car = Obj("Car").AddComponent<M_VehicleMotor>();
		car.vehicleControls.motorTorque = 600;
		M_VehicleMotor.Wheel[] w = new M_VehicleMotor.Wheel[4];
		for (int i = 0; i < 4; i++)
			w[i] = new M_VehicleMotor.Wheel { wheel = Obj("W" + i, car.transform).AddComponent<WheelCollider>(), trans = Obj("Mesh" + i, car.transform).transform };
		car.frontWheels = new[] { w[0], w[1] };
		car.backWheels = new[] { w[2], w[3] };
		Host.Step(3);
		Assert.Equal(3, w[1].trans.localEulerAngles.x, 2); // 0, 10 and 20 rpm, 6 degrees a second each
		// By default only the front wheels get torque, so the back ones stay at 0 rpm.
		Assert.True(w[2].wheel.motorTorque == 0 && w[3].wheel.rpm == 0);
		car.vehicleControls.driveAxle = M_VehicleMotor.VehicleControls.DriveAxle.FourWheel;
		Host.Step(2);
		// The back wheels start at 0 rpm, so 0 then 10 rpm over two steps turn their meshes 1°.
		Assert.Equal(1, w[3].trans.localEulerAngles.x, 2);
	}

	[Fact]
	public void SteeringInputIsClampedToOneEitherWay()
	{
		M_VehicleMotor car = Obj("Car").AddComponent<M_VehicleMotor>();
		car.InputRotation = 1.7f;
		// Values beyond ±1 are clamped, and values inside that range pass through unchanged.
		Assert.Equal(1, car.InputRotation);
		car.InputRotation = -3;
		Assert.Equal(-1, car.InputRotation);
		car.InputRotation = .25f;
		Assert.Equal(.25f, car.InputRotation);
	}

	[Fact]
	public void MeshIsFilledFromTheArraysAndObjectIsPinnedToItsViewportPointOnResize()
	{
		GameObject pf = Host.Prefab("Quad");
		pf.AddComponent<MeshFilter>();
		GUI_Implementation gi = pf.AddComponent<GUI_Implementation>();
		gi.points = new[] { Vector3.zero, Vector3.up, Vector3.right };
		gi.triangles = new[] { 0, 1, 2 };
		gi.uvs = new[] { Vector2.zero, new Vector2(0, 1), new Vector2(1, 0) };
		gi.normals = new[] { Vector3.back, Vector3.back, Vector3.back };
		// The mesh is built from the arrays when the clone is made, before any step.
		Mesh mesh = ((GameObject)Object.Instantiate(pf)).GetComponent<MeshFilter>().mesh;
		Assert.Equal(gi.points, mesh.vertices);
		Assert.Equal(gi.triangles, mesh.triangles);
		Assert.Equal(gi.uvs, mesh.uv);
		Assert.Equal(gi.normals, mesh.normals);

		Camera cam = Obj("Cam").AddComponent<Camera>();
		J_OrganizeOnScreen pin = Obj("Pin").AddComponent<J_OrganizeOnScreen>();
		pin.cam = cam; pin.xPercent = 1; pin.yPercent = .5f; pin.length = 10;
		Host.Step(1);
		Vector3 wide = cam.ViewportToWorldPoint(new Vector3(1, .5f, 10));
		// The pin sits 10 in front at the right edge's midpoint of the camera view.
		Assert.Equal(wide, pin.transform.position);
		pin.transform.position = Vector3.zero;
		Host.Step(1);
		// Moving it by hand holds until the screen size changes.
		Assert.Equal(Vector3.zero, pin.transform.position);
		Host.screenWidth = 960;
		Host.Step(1);
		Assert.Equal(cam.ViewportToWorldPoint(new Vector3(1, .5f, 10)), pin.transform.position);
		// Narrowing the screen to 960 re-pins it at a different world point.
		Assert.NotEqual(wide, pin.transform.position);
	}
}
