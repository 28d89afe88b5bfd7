/*
 * Plays the office2 level frame by frame through GameTest with the example's commands. It then
 * checks the stub engine's state: transform positions and angles, the draws of the last Repaint in
 * GUI.draws, static flags on Init and lines in the trace. Every test starts a fresh run with its
 * own prefs file, most with loadedGame true, and usually waits a few frames and aims with Turn
 * before acting. Time moves only through waits and Engine.Frame at 0.02 s a frame, so wait 1 is 50
 * frames. Clicks go to 512 384, the centre of the 1024 by 768 screen that Start sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Office level. Things stand around the player; Turn aims at them.
public class OfficeTests : GameTest
{
	/// <summary>
	/// eulerAngles.y comes back wrapped into 0 to 360, so assertions use wrapped values such as 300
	/// for a yaw of -60.
	/// </summary>
	static float Yaw(string name) { return Obj(name).transform.eulerAngles.y; }

	[Fact]
	public void PhoneThenIntro()
	{
		// Runs with loadedGame false, as do the sequence test and the arm-clip test.
		Start("office2");
		Do("wait 1");
		// GUI.draws holds only the last Repaint's draws, so Single means one cellphone image in
		// the frame just played, not over the whole second.
		Assert.Single(Drawn("cellphone"));
		Assert.Contains(GUI.draws, d => d.text.StartsWith("Recieved 22:45"));
		Assert.Contains(GUI.draws, d => d.text.StartsWith("Sent 23:59"));
		Assert.InRange(Drawn("blacked_out")[0].color.a, 0.4f, 0.6f);
		Assert.Equal(1, Heard("sound Main Camera phone_ringtone 1 loop"));
		Assert.All(Get<Batteries>("Main Camera").batteryLevels, b => Assert.Equal(100f, b));

		// The mouse moves for all 705 frames of this wait, yet the yaw stays 0, so the player
		// cannot turn during this stretch.
		Do("mouse 1 1", "wait 14.1");
		Assert.Equal(0f, Yaw("Player"));
		Assert.Equal(1, Heard("stop Main Camera phone_ringtone"));
		Assert.Null(Get<GUICellphone>("Main Camera"));
		Assert.Empty(Drawn("cellphone"));
		Assert.True(Get<Animation>("Main Camera").isPlaying && Init.cutScene);
		Assert.Equal(0f, Yaw("Player"));

		// Another 945 frames; Arms is still active here and off 10 frames later, which pins down
		// the window in which Arms and Flashlight are switched off.
		Do("mouse 0 0", "wait 18.9");
		Assert.True(Obj("Arms").activeSelf);
		Do("wait 0.2");
		Assert.False(Obj("Arms").activeSelf || Obj("Flashlight").activeSelf);
	}

	[Fact]
	public void SequenceEndOpensHowToPlayOnce()
	{
		Start("office2");
		Do("wait 16", "set Init.scenario 1");
		// Moving the camera off zero before the sequence ends lets the assertion after it show
		// that the ending puts the camera back at zero.
		Obj("Main Camera").transform.localPosition = new Vector3(0f, 0.3f, 0f);
		Do("wait 20.8");
		Assert.True(Init.animationSequence);
		Do("wait 0.3");
		Assert.False(Init.animationSequence || Init.cutScene);
		Assert.Equal(Vector3.zero, Obj("Main Camera").transform.localPosition);
		Assert.True(Get<Init>("Main Camera").toogleInfo);
		Assert.Contains(GUI.draws, d => d.text.StartsWith("How to play"));
		// The click closes the how-to-play panel; the set and wait after it check that a second
		// sequence end does not open it again.
		Do("click 512 384");
		Assert.False(Get<Init>("Main Camera").toogleInfo);
		Do("set Init.animationSequence true", "wait 0.1");
		Assert.False(Init.animationSequence || Get<Init>("Main Camera").toogleInfo);
	}

	[Fact]
	public void WalkAndSprint()
	{
		Start("office2", "", true);
		Do("wait 0.1", "hold w", "wait 1", "release w");
		// One second at walking pace covers about one unit along +z, the forward axis before any
		// turn.
		Assert.InRange(Obj("Player").transform.position.z, 0.97f, 1.03f);
		Turn(90f);
		Do("hold a", "wait 1", "release a");
		// After a 90 degree turn right, left points along +z in Unity's left-handed axes, so
		// strafing left adds one unit to z.
		Assert.InRange(Obj("Player").transform.position.z, 1.97f, 2.03f);
		// A strafe key with W goes diagonally.
		Do("hold w", "hold a", "wait 1", "release w", "release a");
		// Each axis gains a full unit in one second, so the diagonal covers about 1.41 units, more
		// than walking straight.
		Assert.InRange(Obj("Player").transform.position.x, 0.97f, 1.03f);
		Assert.InRange(Obj("Player").transform.position.z, 2.97f, 3.03f);

		Do("hold \"left shift\"", "hold d", "wait 1");
		// Right now points along -z, and z falls from about 3 to 1 in one second, so sprinting
		// doubles the speed to 2.
		Assert.InRange(Obj("Player").transform.position.z, 0.97f, 1.03f);
		Do("release \"left shift\"", "wait 1.1");
		// Speed is back at 1 after 1.1 s without shift; a tap then leaves it at 1, while a tap 2.9
		// s after that one gives 2.
		Assert.Equal(1f, Get<PlayerMove>("Player").speed);
		Do("tap \"left shift\"", "wait 0.1");
		Assert.Equal(1f, Get<PlayerMove>("Player").speed);
		Do("wait 2.8", "tap \"left shift\"");
		Assert.Equal(2f, Get<PlayerMove>("Player").speed);

		Do("release d", "set Init.cutScene true", "hold s");
		float z = Obj("Player").transform.position.z;
		Do("wait 1");
		// Exact float equality: while Init.cutScene is set, holding S must leave z unchanged.
		Assert.Equal(z, Obj("Player").transform.position.z);
	}

	[Fact]
	public void MouseLookHeadBobAndFootsteps()
	{
		Start("office2", "invert_y=1", true);
		Do("wait 0.1", "mouse 1 0", "wait 0.2", "mouse 0 1", "wait 1", "mouse 0 0", "wait 0.02");
		// 10 frames of Mouse X give 50 degrees of yaw; the third argument asks for a match to 2
		// decimal places.
		Assert.Equal(50f, Yaw("Player"), 2);
		// With eulerAngles.x at 70, forward's y is -sin 70°, so the camera looks below the
		// horizon.
		Assert.Equal(70f, Obj("Main Camera").transform.localRotation.eulerAngles.x, 1);

		Do("hold w", "wait 0.1");
		Assert.NotEqual(0f, Obj("Main Camera").GetComponents<RotationMotor>()[0].viewBobZ);
		// At a sprint's pace the steps fall on both sides of the bob.
		Do("hold \"left shift\"", "wait 2");
		Assert.True(Heard("footstep_1 0.25") > 0 && Heard("footstep_2 0.25") > 0);
	}

	[Fact]
	public void DoorsHighlightOpenCloseAndLockedSound()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		// Turn(30) holds the mouse for 0.12 s, six frames of 5 degrees, which aims at the office
		// door.
		Turn(30f);
		HighlightableObject high = Get<HighlightableObject>("door_office");
		Assert.True(high.on);
		Assert.Equal(Color.yellow, high.color);
		Assert.Single(Drawn("cursor_hand"));
		Assert.Single(Drawn("Click to open and close doors."));
		Do("click 512 384", "wait 5.1");
		Assert.Equal("door_unlocked_open", Obj("door_office").tag);
		// 300 and 210 are wrapped yaws 90 degrees apart; the 5.1 s waits leave time for each swing
		// to finish.
		Assert.Equal(300f, Yaw("door_office"), 1);
		Do("click 512 384", "wait 5.1");
		Assert.Equal("door_unlocked", Obj("door_office").tag);
		Assert.Equal(210f, Yaw("door_office"), 1);

		Turn(45f);
		// A further 45 degrees, 75 in all, aims at the storage door.
		Assert.Equal(Color.red, Get<HighlightableObject>("door_storage").color);
		Do("click 512 384", "wait 0.5");
		Assert.Equal(1, Heard("sound door_storage door_locked 1"));
		Assert.False(Get<DoorInstance>("door_storage").isOpen);
	}

	[Fact]
	public void DrawersSlideOutAndInIgnoringClicksWhileMoving()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(120f);
		DrawerInstance drawer = Get<DrawerInstance>("desk_drawer");
		Vector3 shut = drawer.transform.position;
		Assert.True(Get<HighlightableObject>("desk_drawer").on);
		Assert.Single(Drawn("Click to open and close drawers."));
		Do("click 512 384", "click 512 384");
		// The second click arrives while the drawer is still sliding, so both flags show a single
		// move under way.
		Assert.True(drawer.isInteracting && drawer.open);
		Do("wait 0.5");
		Assert.True(drawer.isOpen && !drawer.isInteracting);
		Assert.Equal(0.6f, Vector3.Distance(drawer.transform.position, Obj("Player").transform.position), 2);
		Do("click 512 384", "wait 0.5");
		Assert.False(drawer.isOpen || drawer.isInteracting);
		// Assert.Equal goes through Vector3.Equals, which accepts a difference under 1e-5, so the
		// drawer must return to within that of its shut position.
		Assert.Equal(shut, drawer.transform.position);
	}

	[Fact]
	public void KitchenBurstOpensAllThenResetsDoors()
	{
		Start("office2", "", true);
		Do("wait 0.1", "send \"Main Camera\" OpenAll kitchen", "wait 0.1");
		DoorInstance cupboard = Get<DoorInstance>("kitchen_cupboard_1");
		Assert.Equal(iTween.EaseType.easeOutElastic, cupboard.easeType);
		Assert.Equal("door_unlocked_open", cupboard.tag);
		// The three drawer speeds are 0.2 apart and compared exactly as floats.
		Assert.Equal(new[] { 0.75f, 0.95f, 1.15f }, Enumerable.Range(1, 3).Select(i => Get<DrawerInstance>("kitchen_drawer_" + i).drawerSpeed));
		Assert.Equal("door_unlocked", Obj("door_office").tag);
		Do("wait 1");
		Assert.All(Enumerable.Range(1, 3), i => Assert.True(Get<DrawerInstance>("kitchen_drawer_" + i).isOpen));
		Do("wait 2");
		Assert.Equal(iTween.EaseType.easeOutCubic, cupboard.easeType);
		Assert.Equal(18f, cupboard.doorSpeed);
	}

	[Fact]
	public void ChairSitsAndSpaceStandsUp()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(210f);
		Assert.Single(Drawn("cursor_hand"));
		Do("click 512 384", "wait 3");
		PlayerMove player = Get<PlayerMove>("Player");
		Vector3 chair = Obj("office_chair").transform.position;
		Assert.True(player.isSeatedInChair);
		Assert.Equal(new Vector3(chair.x, 1.25f, chair.z), player.transform.position);
		Turn(20f);
		// The chair's yaw follows the player's with a 270 degree offset: a player yaw of 230 gives
		// (230 + 270) % 360 = 140.
		Assert.Equal((Yaw("Player") + 270f) % 360f, Yaw("office_chair"), 1);
		Do("tap space");
		Assert.False(player.isSeatedInChair);
		// Standing up puts the player at (0, 1.6, 0), not beside the chair.
		Assert.Equal(new Vector3(0f, 1.6f, 0f), player.transform.position);
	}

	[Fact]
	public void WidowInViewOnceSheHasAppeared()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(300f);
		Init init = Get<Init>("Main Camera");
		Assert.False(init.widowIsInView);
		Do("set Init.widowAppear true", "wait 0.1");
		Assert.True(init.widowIsInView);
		// Nothing in view, then something else.
		Turn(20f);
		// After 20 and then 30 more degrees, 320 and 350 in all, the flag stays off.
		Assert.False(init.widowIsInView);
		Turn(30f);
		Assert.False(init.widowIsInView);
	}

	[Fact]
	public void ThunderFlickersThenLeavesTheSceneDark()
	{
		Start("office2", "", true);
		while (Heard("sound Thunder thunder_") == 0) Engine.Frame();
		// The frames above run one at a time until a thunder clip shows in the trace, so the
		// flicker is watched from its first clap.
		EnvironmentThunder thunder = Get<EnvironmentThunder>("Thunder");
		Assert.InRange(thunder.totalClaps, 6, 11);
		Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
		Color last = Camera.main.backgroundColor;
		int flips = 0;
		// 150 frames are 3 s; each frame the light must be 0.85 while the background equals color1
		// and 0.45 otherwise, compared exactly.
		for (int i = 0; i < 150; i++)
		{
			Engine.Frame();
			if (Camera.main.backgroundColor != last) flips++;
			last = Camera.main.backgroundColor;
			Light light = Obj("Directional light").light;
			Assert.Equal(last == thunder.color1 ? 0.85f : 0.45f, light.intensity);
		}
		// Integer division drops an odd clap: 7 claps expect 6 colour changes, 8 expect 8.
		Assert.Equal(thunder.totalClaps / 2 * 2, flips);
		Assert.Equal(0, thunder.clapsOfThunder);
		Assert.Equal(thunder.normalColor, Camera.main.backgroundColor);
		Assert.All(GameObject.FindGameObjectsWithTag("light_projector"), p => Assert.False(p.GetComponent<Projector>().enabled));
	}

	[Fact]
	public void WaterCoolerPuffsWithoutReplayingItsSound()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(255f);
		Assert.True(Get<ObjectInteract>("Main Camera").targetHit);
		Do("click 512 384");
		Assert.True(Get<ParticleEmitter>("water_cooler").emit);
		Do("wait 0.5", "click 512 384");
		// The click 0.5 s after the first finds the emitter still on and adds no second sound.
		Assert.Equal(1, Heard("sound water_cooler water_cooler 1"));
		Do("wait 1.6");
		Assert.False(Get<ParticleEmitter>("water_cooler").emit);
		Do("wait 0.5", "click 512 384");
		// Once emitting has stopped, about 2.1 s after the first click, a click plays the sound
		// again.
		Assert.Equal(2, Heard("sound water_cooler water_cooler 1"));
	}

	[Fact]
	public void PrinterPaperSlidesOutAndBends()
	{
		Start("office2", "", true);
		Do("wait 0.02");
		// Read after one frame of play.
		Quaternion start = Obj("printer_paper").transform.rotation;
		Do("wait 10");
		Assert.InRange(Obj("printer_paper").transform.position.x, -0.194f, 0f);
		// NotEqual on Vector3 uses its approximate equality, so the angle triples must differ by
		// more than 1e-5 in magnitude.
		Assert.NotEqual(start.eulerAngles, Obj("printer_paper").transform.rotation.eulerAngles);
	}

	[Fact]
	public void LightBeamFacesTheCameraAndFades()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(40f);
		Transform beam = Obj("light_beam").transform;
		Assert.Equal(Camera.main.transform.forward, beam.rotation * Vector3.up);
		// The tint alpha is a fifth of the beam-to-camera distance: 2.5 units away gives 0.5,
		// checked to 3 decimals.
		float alpha = Vector3.Distance(beam.position, Camera.main.transform.position) / 5f;
		Assert.Equal(alpha, Get<Renderer>("light_beam").material.GetColor("_TintColor").a, 3);
	}

	[Fact]
	public void FearMeterRisesWithMovementAndDrainsWhenStill()
	{
		Start("office2", "", true);
		Do("wait 0.1", "mouse 1 1", "wait 12");
		ShakeOMeter fear = Get<ShakeOMeter>("Main Camera");
		Assert.Equal(ShakeOMeter.emotionLevels.Frightened, fear.levelOfFrightness);
		Assert.Equal(2f, fear.heartRate);
		// A heartbeat line whose volume starts with 0. and is not 1.
		Assert.Contains(trace, t => t.Contains("sound Main Camera heartbeat 0.") && !t.EndsWith(" 1"));
		Do("mouse 0 0", "wait 30");
		Assert.True(fear.shakeMagnitude <= 0f);
		Assert.Equal(ShakeOMeter.emotionLevels.Normal, fear.levelOfFrightness);
		Assert.Equal(3f, fear.heartRate);

		// Calm again 1.5 s after the last movement, and it stays so.
		Do("mouse 1 1", "wait 2.9", "mouse 0 0", "wait 0.6", "mouse 1 1", "wait 0.5", "mouse 0 0", "wait 1.2");
		// The sequence above lasts 5.2 s, 260 frames, and ends with 1.2 s of stillness.
		Assert.True(fear.isRelaxed);
	}

	[Fact]
	public void ArmClipEndsTheSequenceAndSwitchesArmsOff()
	{
		Start("office2");
		Do("wait 15.1", "set ArmsAnimations.anmIndex 1", "wait 1");
		Assert.Equal("arms_drop", Get<Animation>("Arms").clip.name);
		Assert.True(Get<Animation>("Arms").isPlaying);
		// The camera is moved off zero so that the reset at the clip's end shows.
		Obj("Main Camera").transform.localPosition = new Vector3(0f, 0.3f, 0f);
		Do("wait 1.1");
		Assert.False(Init.animationSequence);
		Assert.Equal(Vector3.zero, Obj("Main Camera").transform.localPosition);
		Assert.False(Obj("Arms").activeSelf);
		Assert.Equal(-1, Get<ArmsAnimations>("Arms").anmIndex);
	}

	[Fact]
	public void ActionCameraCloseUpAndHandBack()
	{
		Start("office2", "ssao=1", true);
		// The prefs carry ssao=1, and the test switches SSAOEffect off by hand below, so its
		// re-enabling after the messages can be seen.
		Do("wait 0.1", "active ActionCamera1 on", "set Init.scenario 12", "set Init.animationSequence true", "wait 0.1");
		Assert.True(Get<Animation>("ActionCamera1").isPlaying);
		// The story hands the view to the action camera.
		Obj("ActionCamera1").tag = "MainCamera";
		Obj("Main Camera").tag = "Untagged";
		Get<Camera>("Main Camera").enabled = Get<SSAOEffect>("Main Camera").enabled = false;
		Do("send ActionCamera1 DeactivateCamera", "send ActionCamera1 DeactivateMotionBlur", "wait 0.02");
		Assert.Equal("Main Camera", Camera.main.name);
		Assert.Equal("Untagged", Obj("ActionCamera1").tag);
		Assert.False(Obj("ActionCamera1").activeSelf);
		Assert.True(Get<SSAOEffect>("Main Camera").enabled);
		Assert.False(Get<BloomAndLensFlares>("Main Camera").enabled);
		Assert.False(Get<MotionBlur>("ActionCamera1").enabled);
	}

	[Fact]
	public void CursorShowsActionOnlyWhileAimingAtSomething()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		// At yaw 0 nothing is aimed at; 30 degrees is the office door, 50 nothing again and 255
		// the water cooler, the same aims as in the door and cooler tests.
		Assert.Single(Drawn("crosshair"));
		Turn(30f);
		Assert.Single(Drawn("cursor_hand"));
		Turn(20f);
		Assert.Single(Drawn("crosshair"));
		Turn(205f);
		Assert.Single(Drawn("cursor_hand"));
	}
}
