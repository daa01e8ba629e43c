/*
 * Checks the tutorial controller and TutorialUI. Opening a tutorial dims the scene by lowering the
 * red of copied_default to 0.55 and gives highlighted sprites custom_material; closing restores
 * red 1 and the default material. The tutorial gimmicks freeze time when their tutorial opens,
 * ignore an immediate tap but accept one after 41 frames, and then resume time and undim. The
 * Controller helper adds the finger icon, message and target objects the controller works on.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest {

	static TutorialController Controller () {
		TutorialController controller = Scenes.Fill (New<TutorialController> ("TutorialController"));
		// FingerIcon and Message are checked by name in the tests, and Target is the sprite whose
		// material the tutorial swaps.
		new GameObject ("FingerIcon");
		new GameObject ("Message").tag = "TutorialMessage";
		New<SpriteRenderer> ("Target", null, "TutorialObject");
		return controller;
	}

	[Fact]
	public void StageOneOpensItsTutorialAtOnceAndStartClosesIt () {
		TutorialController controller = null;
		Stage ("stage_1", () => {
			controller = Controller ();
			New<SpriteRenderer> ("Player");
			New<SpriteRenderer> ("hime");
		});
		SpriteRenderer player = Find<SpriteRenderer> ("Player");
		// Stage 1 opens its tutorial as soon as it is built: the default material is dimmed and
		// Player uses the custom material.
		Assert.Equal (0.55f, controller.copied_default.color.r);
		Assert.Same (controller.custom_material, player.material);
		Assert.NotNull (GameObject.Find ("FingerIcon"));
		Assert.NotNull (GameObject.Find ("Message"));
		// Pressing start closes the tutorial, restoring the colour and material and removing the
		// finger icon.
		Find<PauseUI> ("PauseUI").PressStart ();
		Assert.Equal (1, controller.copied_default.color.r);
		Assert.Same (controller.copied_default, player.material);
		Assert.Null (GameObject.Find ("FingerIcon"));
	}

	[Fact]
	public void WindTutorialFreezesTimeUntilItsSwitchIsUnlockedAndSwitchedOn () {
		TutorialController controller = null;
		WindMachineSwitcher sw = null;
		Stage ("stage_4", () => {
			controller = Controller ();
			sw = WindMachine<TutorialLeftWindMachine> (new Vector3 (0, 0, 0));
			sw.transform.parent.localRotation = Quaternion.Euler (0, 0, 90);
			sw.transform.parent.name = "TutorialWindMachine";
			sw.transform.parent.GetComponent<TutorialLeftWindMachine> ().tutorial_controller = controller.gameObject;
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		SpriteRenderer target = Find<SpriteRenderer> ("Target");
		// A body entering the controller's trigger opens the wind tutorial, which freezes time and
		// highlights the target.
		controller.SendMessage ("OnTriggerEnter2D", Body (new Vector3 (0, 0, 0)));
		Assert.Equal (0, Time.timeScale);
		Assert.Same (controller.custom_material, target.material);
		// A tap straight away is ignored; after 41 frames a tap turns the switch on, resumes time
		// and restores the target's material.
		sw.OnTapDown ();
		Assert.False (sw.isOn ());
		EngineHost.Frame (41);
		sw.OnTapDown ();
		Assert.True (sw.isOn ());
		Assert.Equal (1, Time.timeScale);
		Assert.Same (controller.copied_default, target.material);
		Collider2D body = Body (new Vector3 (0, 2, 0));
		// With time running, the quarter-turned tutorial machine gives the same (5, 5) push as the
		// plain LeftWindMachine in the stage tests.
		sw.transform.parent.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (5, body.rigidbody2D.velocity.x, 3);
		Assert.Equal (5, body.rigidbody2D.velocity.y, 3);
		// Entering again after the tutorial closed does not open it again
		controller.SendMessage ("OnTriggerEnter2D", body);
		Assert.Equal (1, Time.timeScale);
		Assert.Same (controller.copied_default, target.material);
	}

	[Fact]
	public void SpringAndMagnetTutorialsFreezeTimeUntilTheirSwitchIsSwitchedOn () {
		TutorialController controller = null;
		TutorialPhysicSpring spring = null;
		TutorialTopDownMagnet magnet = null;
		Stage ("stage_2", () => {
			controller = Controller ();
			spring = New<TutorialPhysicSpring> ("TutorialSpring");
			spring.transform.localRotation = Quaternion.Euler (0, 0, 90);
			spring.gameObject.AddComponent<Animator> ();
			spring.gameObject.AddComponent<AudioSource> ();
			spring.tutorial_controller = controller.gameObject;
			New<SpringSwitcher> ("SpringSwitcher", spring.gameObject, "Switcher");
			magnet = New<TutorialTopDownMagnet> ("TutorialMagnet");
			magnet.gameObject.AddComponent<AudioSource> ();
			magnet.tutorial_controller = controller.gameObject;
			New<MagnetSwitcher> ("Switcher", magnet.gameObject, "Switcher");
			New<Animator> ("gim_magnet", magnet.gameObject);
			New<Animator> ("wave", magnet.gameObject);
		});
		Find<PauseUI> ("PauseUI").PressStart ();
		// The same trigger entry opens the tutorial and freezes time for the spring and magnet
		// setup.
		controller.SendMessage ("OnTriggerEnter2D", Body (new Vector3 (0, 0, 0)));
		Assert.Equal (0, Time.timeScale);
		SpringSwitcher springSwitch = spring.transform.FindChild ("SpringSwitcher").GetComponent<SpringSwitcher> ();
		springSwitch.OnTapDown ();
		Assert.False (spring.GetComponent<Animator> ().GetBool ("spring_up_flag"));
		EngineHost.Frame (41);
		// After 41 frames a tap raises the spring, resumes time and undims the scene.
		springSwitch.OnTapDown ();
		Assert.True (spring.GetComponent<Animator> ().GetBool ("spring_up_flag"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, controller.copied_default.color.r);
		Collider2D body = Body (new Vector3 (0, 0, 0));
		spring.SendMessage ("CallBackAnimation");
		// Once the raise has ended, a single stay already gives the full push of -350 times the
		// frame step.
		spring.SendMessage ("OnTriggerStay2D", body);
		Assert.Equal (-350 * EngineHost.FrameStep, body.rigidbody2D.velocity.x, 3);
		// Tutorial opens the magnet tutorial directly and freezes time; after 41 frames the magnet
		// switch plays the sound and resumes time.
		magnet.Tutorial ();
		Assert.Equal (0, Time.timeScale);
		EngineHost.Frame (41);
		magnet.transform.FindChild ("Switcher").GetComponent<MagnetSwitcher> ().OnTapDown ();
		Assert.True (magnet.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TutorialUIStepsDimTheSceneHighlightTheirTargetsAndSwayTheFinger () {
		TutorialUI ui = null;
		Scene ("stage_6", () => {
			ui = Scenes.Fill (New<TutorialUI> ("TutorialUI"));
			New<SpriteRenderer> ("Player");
			New<SpriteRenderer> ("hime");
			New<SpriteRenderer> ("Target", null, "TutorialObject");
			New<SpriteRenderer> ("Target2", null, "TutorialObject");
			new GameObject ("TutorialMarker").transform.position = new Vector3 (3.6f, 0, 0);
		});
		SpriteRenderer player = Find<SpriteRenderer> ("Player");
		SpriteRenderer second = Find<SpriteRenderer> ("Target2");
		// Each Open and Close pair runs in order, and each close undoes its open before the next
		// step begins.
		ui.OpenTutorial01 ();
		Assert.Same (ui.custom_material, player.material);
		Assert.Equal (0.55f, ui.copied_default.color.r);
		ui.CloseTutorial01 ();
		Assert.Same (ui.copied_default, player.material);
		// Step two hides the retry button and starts the finger at (1, -9, 0); the finger sways to
		// x 1.05 after 30 frames and back to x 1 after 31 more.
		ui.OpenTutorial02 ();
		Assert.False (ui.button_retry.activeSelf);
		Assert.Equal (new Vector3 (1, -9, 0), ui.finger_icon.transform.position);
		EngineHost.Frame (30);
		Assert.Equal (1.05f, ui.finger_icon.transform.position.x, 4);
		EngineHost.Frame (31);
		Assert.Equal (1, ui.finger_icon.transform.position.x, 4);
		// Closing step two shows retry again and hides the finger, and step four shows the finger
		// again.
		ui.CloseTutorial02 ();
		Assert.True (ui.button_retry.activeSelf);
		Assert.False (ui.finger_icon.active);
		ui.OpenTutorial04 ();
		Assert.True (ui.finger_icon.active);
		ui.CloseTutorial04 ();
		// Step six highlights the second target as well, and step eleven only dims and then undims
		// the colour.
		ui.OpenTutorial06 ();
		Assert.Same (ui.custom_material, second.material);
		ui.CloseTutorial06 ();
		Assert.Same (ui.copied_default, second.material);
		ui.OpenTutorial11 ();
		Assert.Equal (0.55f, ui.copied_default.color.r);
		ui.CloseTutorial11 ();
		Assert.Equal (1, ui.copied_default.color.r);
	}
}
