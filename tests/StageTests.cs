using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest {

	static void Touch (Vector2 at, TouchPhase phase) {
		EngineHost.SetTouches (new Touch { position = at, phase = phase });
		EngineHost.Frame ();
	}

	static void Click (Vector2 at, bool held) {
		EngineHost.SetMouse (at, held);
		EngineHost.Frame ();
	}

	[Fact]
	public void StageOpensFrozenAndPauseUIMovesTheGimmicksThroughItsStates () {
		WindMachineSwitcher sw = null;
		Stage ("stage_3", () => sw = WindMachine<LeftWindMachine> (new Vector3 (0, 0, 0)));
		PauseUI pause = Find<PauseUI> ("PauseUI");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (GameObject.Find ("DarkSheet"));
		sw.OnTapDown ();
		Assert.False (sw.isOn ());
		pause.PressStart ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (pause.button_start.activeSelf);
		Assert.Null (GameObject.Find ("DarkSheet"));
		sw.OnTapDown ();
		Assert.True (sw.isOn ());
		Escape ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (pause.button_continue.activeSelf);
		pause.Continue ();
		Assert.False (sw.isOn ());
		Assert.Equal (1, Time.timeScale);
		sw.OnTapDown ();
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
		pause.TutorialLock ();
		Time.timeScale = 0;
		pause.Pause ();
		pause.Continue ();
		Assert.Equal (0, Time.timeScale);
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
		Vector2 on = new Vector2 (740, 460);
		Vector2 off = new Vector2 (100, 100);
		Touch (on, TouchPhase.Began);
		Assert.True (sw.isOn ());
		Touch (off, TouchPhase.Moved);
		Assert.False (sw.isOn ());
		Touch (on, TouchPhase.Began);
		Touch (on, TouchPhase.Ended);
		Assert.False (sw.isOn ());
		Click (on, true);
		Assert.True (sw.isOn ());
		Click (off, false);
		Assert.False (sw.isOn ());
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
		Vector2 pauseButton = new Vector2 (50, 680);
		Click (pauseButton, true);
		Assert.Equal (0, Time.timeScale);
		Click (pauseButton, false);
		Click (pauseButton, true);
		Assert.Equal (1, Time.timeScale);
		Click (pauseButton, false);
		Click (new Vector2 (50, 600), true);
		Assert.Equal ("game_test", loads.Last ());
		Click (pauseButton, false);
		Scene ("stage_1", () => New<Result> ("Result"));
		Click (new Vector2 (500, 280), true);
		Assert.Single (loads);
		Click (pauseButton, false);
		GameObject.Find ("Result").SendMessage ("DebugResult");
		Click (new Vector2 (500, 280), true);
		Assert.Equal ("stage_1", loads.Last ());
		Click (pauseButton, false);
		Scene ("menu", () => New<Collider2D> ("button_play").gameObject.AddComponent<button_play> ());
		Click (new Vector2 (640, 360), true);
		Assert.Equal ("game_test", loads.Last ());
	}

	[Fact]
	public void WindMachinesPushBodiesWhileTheirSwitchIsHeld () {
		WindMachineSwitcher left = null;
		WindMachineSwitcher right = null;
		Stage ("stage_3", () => {
			left = WindMachine<LeftWindMachine> (new Vector3 (0, 0, 0));
			right = WindMachine<RightWindMachine> (new Vector3 (0, 4, 0));
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		Collider2D body = Body (new Vector3 (0, 2, 0));
		GameObject machine = left.transform.parent.gameObject;
		machine.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (0, body.rigidbody2D.velocity.x);
		left.OnTapDown ();
		Assert.True (machine.GetComponent<AudioSource> ().isPlaying);
		Assert.True (left.transform.FindChild ("gim_fan").GetComponent<Animator> ().GetBool ("mouse_down"));
		machine.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (-5, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (5, body.rigidbody2D.velocity.y, 3);
		Assert.Equal (250 * EngineHost.FrameStep, body.rigidbody2D.angularVelocity, 3);
		left.OnTapUp ();
		Assert.False (machine.GetComponent<AudioSource> ().isPlaying);
		right.OnTapDown ();
		right.transform.parent.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (0, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (10, body.rigidbody2D.velocity.y, 3);
	}

	[Fact]
	public void SpringTapRaisesItAndTheRaiseGivesOnePush () {
		PhysicSpring spring = null;
		SpringSwitcher sw = null;
		Stage ("stage_2", () => {
			spring = New<PhysicSpring> ("Spring");
			spring.gameObject.AddComponent<Animator> ();
			spring.gameObject.AddComponent<AudioSource> ();
			sw = New<SpringSwitcher> ("SpringSwitcher", spring.gameObject, "Switcher");
		});
		Animator animator = spring.GetComponent<Animator> ();
		sw.OnTapDown ();
		Assert.False (animator.GetBool ("spring_up_flag"));
		Find<PauseUI> ("PauseUI").PressStart ();
		sw.OnTapDown ();
		Assert.True (animator.GetBool ("spring_up_flag"));
		Assert.True (spring.GetComponent<AudioSource> ().isPlaying);
		Collider2D body = Body (new Vector3 (0, 0, 0));
		spring.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (0, body.rigidbody2D.velocity.y);
		spring.SendMessage ("CallBackAnimation");
		Assert.False (animator.GetBool ("spring_up_flag"));
		spring.SendMessage ("OnTriggerStay2D", body);
		spring.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (350 * EngineHost.FrameStep, body.rigidbody2D.velocity.y, 3);
		Find<PauseUI> ("PauseUI").Goal ();
		sw.OnTapDown ();
		Assert.False (animator.GetBool ("spring_up_flag"));
	}
}
