/*
 * Drives stage scenes through the pause menu, the gimmick switches and player input, then checks
 * the results through the time scale, animator flags, audio state, body velocities and the scene
 * names recorded in loads. Each test builds its scene with Stage or Scene and a setup callback,
 * and most tests press start on the PauseUI before tapping anything. The Touch and Click helpers
 * hand input to EngineHost and run one frame so the scene reacts before the next assertion. The
 * last test checks that tutorial locks on three kinds of switch hold off taps for a number of
 * frame steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest {

	/// <summary>
	/// Sets the one active touch and runs a frame so the scene has read it before the caller
	/// asserts anything.
	/// </summary>
	static void Touch (Vector2 at, TouchPhase phase) {
		EngineHost.SetTouches (new Touch { position = at, phase = phase });
		EngineHost.Frame ();
	}

	/// <summary>
	/// Mouse counterpart of Touch: held true stands for the button being down at that point and
	/// false for it being up, each followed by one frame.
	/// </summary>
	static void Click (Vector2 at, bool held) {
		EngineHost.SetMouse (at, held);
		EngineHost.Frame ();
	}

	[Fact]
	public void StageOpensFrozenAndPauseUIMovesTheGimmicksThroughItsStates () {
		WindMachineSwitcher sw = null;
		// sw is filled in by the setup callback, so it can only be used after Stage has returned.
		Stage ("stage_3", () => sw = WindMachine<LeftWindMachine> (new Vector3 (0, 0, 0)));
		PauseUI pause = Find<PauseUI> ("PauseUI");
		// A fresh stage starts frozen and covered by the DarkSheet, and a tap in this state leaves
		// the switch off.
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (GameObject.Find ("DarkSheet"));
		sw.OnTapDown ();
		Assert.False (sw.isOn ());
		// Starting sets the time scale to 1, hides the start button and removes the DarkSheet,
		// after which a tap turns the switch on.
		pause.PressStart ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (pause.button_start.activeSelf);
		Assert.Null (GameObject.Find ("DarkSheet"));
		sw.OnTapDown ();
		Assert.True (sw.isOn ());
		// Escape pauses again and shows the continue button; after Continue the switch reads off
		// even though it was on before the pause.
		Escape ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (pause.button_continue.activeSelf);
		pause.Continue ();
		Assert.False (sw.isOn ());
		Assert.Equal (1, Time.timeScale);
		sw.OnTapDown ();
		// After Goal, taps leave the switch off, and an Escape then goes to the stage select.
		pause.Goal ();
		Assert.False (sw.isOn ());
		sw.OnTapDown ();
		Assert.False (sw.isOn ());
		Escape ();
		Assert.Equal ("stage_select", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueStaysFrozenDuringATutorialAndTheButtonsLoadTheirScenes () {
		Stage ("stage_4");
		PauseUI pause = Find<PauseUI> ("PauseUI");
		pause.PressStart ();
		// With the tutorial lock set and time frozen by hand, Continue keeps the time scale at 0
		// instead of restoring it.
		pause.TutorialLock ();
		Time.timeScale = 0;
		pause.Pause ();
		pause.Continue ();
		Assert.Equal (0, Time.timeScale);
		// Each of these buttons loads one scene, and the assertion fixes both the scene names and
		// their order.
		pause.Retry ();
		pause.GotoStageSelect ();
		pause.GotoTitle ();
		Assert.Equal (new[] { "stage_4", "stage_select", "title" }, loads);
	}

	[Fact]
	public void TouchesAndClicksOnASwitchTapItAndLettingGoElsewhereReleasesIt () {
		WindMachineSwitcher sw = null;
		Stage ("stage_3", () => {
			sw = WindMachine<LeftWindMachine> (new Vector3 (1, 1, 0));
			New<TouchPad> ("TouchPad");
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		// on is a screen point that lands over the switch placed at (1, 1, 0), and off is a point
		// that misses it; the whole test depends on that mapping.
		Vector2 on = new Vector2 (740, 460);
		Vector2 off = new Vector2 (100, 100);
		Touch (on, TouchPhase.Began);
		Assert.True (sw.isOn ());
		// Moving the touch off the switch releases it, and a touch that begins and ends on the
		// switch also leaves it off, so only a held touch keeps it on.
		Touch (off, TouchPhase.Moved);
		Assert.False (sw.isOn ());
		Touch (on, TouchPhase.Began);
		Touch (on, TouchPhase.Ended);
		Assert.False (sw.isOn ());
		// The mouse gives the same result: held over the switch it turns on, released elsewhere it
		// turns off.
		Click (on, true);
		Assert.True (sw.isOn ());
		Click (off, false);
		Assert.False (sw.isOn ());
		// On Android the mouse is not read, so the same held click no longer turns the switch on.
		EngineHost.Platform = RuntimePlatform.Android;
		Click (on, true);
		Assert.False (sw.isOn ());
	}

	[Fact]
	public void TestMenusPauseRestartAndLoadTheTestScene () {
		Scene ("game_test", () => {
			Robot ();
			New<GameMenu> ("GameMenu");
		});
		// Screen point of the pause button; the first press freezes time, and a second press after
		// a release sets it back to 1.
		Vector2 pauseButton = new Vector2 (50, 680);
		Click (pauseButton, true);
		Assert.Equal (0, Time.timeScale);
		Click (pauseButton, false);
		Click (pauseButton, true);
		Assert.Equal (1, Time.timeScale);
		Click (pauseButton, false);
		// A press at this point reloads the test scene, so it becomes the last entry in loads.
		Click (new Vector2 (50, 600), true);
		Assert.Equal ("game_test", loads.Last ());
		Click (pauseButton, false);
		// On the result screen the same press does nothing at first, and loads still holds its
		// single earlier entry; the press loads stage_1 only after DebugResult has been sent.
		Scene ("stage_1", () => New<Result> ("Result"));
		Click (new Vector2 (500, 280), true);
		Assert.Single (loads);
		Click (pauseButton, false);
		GameObject.Find ("Result").SendMessage ("DebugResult");
		Click (new Vector2 (500, 280), true);
		Assert.Equal ("stage_1", loads.Last ());
		Click (pauseButton, false);
		// The menu scene's play button is a bare collider, and a click at the screen centre over
		// it loads the test scene.
		Scene ("menu", () => New<Collider2D> ("button_play").gameObject.AddComponent<button_play> ());
		Click (new Vector2 (640, 360), true);
		Assert.Equal ("game_test", loads.Last ());
	}

	// The machines are turned a quarter and a half turn
	[Fact]
	public void WindMachinesPushBodiesWhileTheirSwitchIsHeld () {
		WindMachineSwitcher left = null;
		WindMachineSwitcher right = null;
		Stage ("stage_3", () => {
			left = WindMachine<LeftWindMachine> (new Vector3 (0, 0, 0));
			left.transform.parent.localRotation = Quaternion.Euler (0, 0, 90);
			right = WindMachine<RightWindMachine> (new Vector3 (0, 4, 0));
			right.transform.parent.localRotation = Quaternion.Euler (0, 0, 180);
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		// The body sits between the two machines, at (0, 2, 0), with the machines at (0, 0, 0) and
		// (0, 4, 0).
		Collider2D body = Body (new Vector3 (0, 2, 0));
		GameObject machine = left.transform.parent.gameObject;
		// While the switch is off, a stay in the trigger gives no push.
		machine.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (0, body.rigidbody2D.velocity.x);
		// Tapping down plays the machine's sound and sets the fan child's mouse_down flag.
		left.OnTapDown ();
		Assert.True (machine.GetComponent<AudioSource> ().isPlaying);
		Assert.True (left.transform.FindChild ("gim_fan").GetComponent<Animator> ().GetBool ("mouse_down"));
		machine.SendMessage ("OnTriggerStay2D", body);
		// The quarter-turned left machine gives the body a velocity of (5, 5) and an angular
		// velocity of -250 times the frame step.
		Assert.Equal (5, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (5, body.rigidbody2D.velocity.y, 3);
		Assert.Equal (-250 * EngineHost.FrameStep, body.rigidbody2D.angularVelocity, 3);
		// Tapping up stops the sound.
		left.OnTapUp ();
		Assert.False (machine.GetComponent<AudioSource> ().isPlaying);
		right.OnTapDown ();
		right.transform.parent.SendMessage ("OnTriggerStay2D", body);
		// After the half-turned right machine acts on the same body, its velocity reads zero on
		// both axes.
		Assert.Equal (0, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (0, body.rigidbody2D.velocity.y, 3);
	}

	// The spring is turned on its side
	[Fact]
	public void SpringTapRaisesItAndTheRaiseGivesOnePush () {
		PhysicSpring spring = null;
		SpringSwitcher sw = null;
		Stage ("stage_2", () => {
			spring = New<PhysicSpring> ("Spring");
			spring.transform.localRotation = Quaternion.Euler (0, 0, 90);
			spring.gameObject.AddComponent<Animator> ();
			spring.gameObject.AddComponent<AudioSource> ();
			sw = New<SpringSwitcher> ("SpringSwitcher", spring.gameObject, "Switcher");
		});
		Animator animator = spring.GetComponent<Animator> ();
		// Before start the tap is ignored, and the raise flag stays false.
		sw.OnTapDown ();
		Assert.False (animator.GetBool ("spring_up_flag"));
		Find<PauseUI> ("PauseUI").PressStart ();
		sw.OnTapDown ();
		Assert.True (animator.GetBool ("spring_up_flag"));
		Assert.True (spring.GetComponent<AudioSource> ().isPlaying);
		Collider2D body = Body (new Vector3 (0, 0, 0));
		// While the spring is raised, a stay gives no push.
		spring.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (0, body.rigidbody2D.velocity.x);
		// CallBackAnimation ends the raise and clears the flag. Two stays follow, yet the velocity
		// equals a single push of -350 times the frame step along x, with nothing along y, so the
		// spring pushes once per raise.
		spring.SendMessage ("CallBackAnimation");
		Assert.False (animator.GetBool ("spring_up_flag"));
		spring.SendMessage ("OnTriggerStay2D", body);
		spring.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (-350 * EngineHost.FrameStep, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (0, body.rigidbody2D.velocity.y, 3);
		// After Goal, a tap no longer raises the spring.
		Find<PauseUI> ("PauseUI").Goal ();
		sw.OnTapDown ();
		Assert.False (animator.GetBool ("spring_up_flag"));
	}

	/// <summary>
	/// Builds a magnet with two audio sources and two animator children named gim_magnet and wave,
	/// and returns its switch, whose parent is the magnet. The tests expect the first source to
	/// play on tap down and the second on tap up.
	/// </summary>
	static MagnetSwitcher Magnet () {
		TopDownMagnet magnet = New<TopDownMagnet> ("Magnet");
		magnet.gameObject.AddComponent<AudioSource> ();
		magnet.gameObject.AddComponent<AudioSource> ();
		New<Animator> ("gim_magnet", magnet.gameObject);
		New<Animator> ("wave", magnet.gameObject);
		return New<MagnetSwitcher> ("Switcher", magnet.gameObject, "Switcher");
	}

	[Fact]
	public void MagnetPullsWhileHeldAndTellsTheRobotItIsMagnetic () {
		MagnetSwitcher sw = null;
		Player player = null;
		Stage ("stage_6", () => {
			sw = Magnet ();
			player = Robot ();
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		player.SendMessage ("CallBackTransform");
		player.transform.position = new Vector3 (0, -2, 0);
		GameObject magnet = sw.transform.parent.gameObject;
		Collider2D robot = player.GetComponent<Collider2D> ();
		// Tapping down plays the first sound, sets gim_down_flag on the magnet child and turns the
		// wave on.
		sw.OnTapDown ();
		Assert.True (magnet.GetComponents<AudioSource> ()[0].isPlaying);
		Assert.True (magnet.transform.FindChild ("gim_magnet").GetComponent<Animator> ().GetBool ("gim_down_flag"));
		Assert.True (magnet.transform.FindChild ("wave").GetComponent<Animator> ().GetBool ("wave_on"));
		// With the magnet held, the robot enters and stays in its trigger and gets an upward
		// velocity of 250 times the frame step.
		magnet.SendMessage ("OnTriggerEnter2D", robot);
		magnet.SendMessage ("OnTriggerStay2D", robot);
		Assert.Equal (250 * EngineHost.FrameStep, player.rigidbody2D.velocity.y, 3);
		// With a sideways velocity set, a frame while the magnet is held leaves the angular
		// velocity at zero.
		player.rigidbody2D.velocity = new Vector2 (1, 0);
		EngineHost.Frame ();
		Assert.Equal (0, player.rigidbody2D.angularVelocity);
		// Tapping up plays the second sound and sets wave_off; after another stay, a frame now
		// leaves a non-zero angular velocity.
		sw.OnTapUp ();
		Assert.True (magnet.GetComponents<AudioSource> ()[1].isPlaying);
		Assert.True (magnet.transform.FindChild ("wave").GetComponent<Animator> ().GetBool ("wave_off"));
		magnet.SendMessage ("OnTriggerStay2D", robot);
		EngineHost.Frame ();
		Assert.NotEqual (0, player.rigidbody2D.angularVelocity);
	}

	[Fact]
	public void MotionSwitchAndPlainSwitchSetTheirFlagsAndToggleOnlyInPlay () {
		Scene ("stage_7", () => {
			New<MagnetMotionSwitcher> ("Motion").gameObject.AddComponent<Animator> ();
			New<LeftWindMachine> ("Fan").gameObject.AddComponent<AudioSource> ();
			// The plain switch under Fan ignores taps until ChangeState sets the play state; after
			// that a tap starts the fan's sound.
			New<Switcher> ("Switcher", GameObject.Find ("Fan"), "Switcher");
		});
		MagnetMotionSwitcher motion = Find<MagnetMotionSwitcher> ("Motion");
		// DownAnimation sets gim_down_flag, and UpAnimation clears it and sets gim_up_flag.
		motion.DownAnimation ();
		Assert.True (motion.GetComponent<Animator> ().GetBool ("gim_down_flag"));
		motion.UpAnimation ();
		Assert.False (motion.GetComponent<Animator> ().GetBool ("gim_down_flag"));
		Assert.True (motion.GetComponent<Animator> ().GetBool ("gim_up_flag"));
		Switcher sw = Find<Switcher> ("Switcher");
		sw.OnTapDown ();
		Assert.False (Find<AudioSource> ("Fan").isPlaying);
		sw.ChangeState (PauseUI.State.play);
		sw.OnTapDown ();
		Assert.True (Find<AudioSource> ("Fan").isPlaying);
	}

	// Each locked switch takes taps once the steps added after unlocking pass 0.8
	[Fact]
	public void LockedSwitchesWaitForTheTutorialTime () {
		WindMachineSwitcher wind = null;
		MagnetSwitcher magnet = null;
		SpringSwitcher spring = null;
		Stage ("stage_3", () => {
			wind = WindMachine<LeftWindMachine> (new Vector3 (0, 0, 0));
			magnet = Magnet ();
			LeftWindMachine fan = New<LeftWindMachine> ("Fan");
			fan.gameObject.AddComponent<AudioSource> ();
			spring = New<SpringSwitcher> ("SpringSwitcher", fan.gameObject, "Switcher");
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		// Each switch is locked and then unlocked with 0.5 through SendMessage.
		foreach (MonoBehaviour sw in new MonoBehaviour[] { wind, magnet, spring }) {
			sw.SendMessage ("TutorialLock");
			sw.SendMessage ("TutorialUnLock", 0.5f);
		}
		// All three switches are tapped after each frame: the first frame's taps do nothing and
		// the second frame's taps turn each one on, with the spring switch shown by the fan's
		// sound playing.
		for (int frame = 1; frame <= 2; frame++) {
			EngineHost.Frame ();
			wind.OnTapDown ();
			magnet.OnTapDown ();
			spring.OnTapDown ();
			Assert.Equal (frame == 2, wind.isOn ());
			Assert.Equal (frame == 2, magnet.isOn ());
			Assert.Equal (frame == 2, Find<AudioSource> ("Fan").isPlaying);
		}
	}
}
