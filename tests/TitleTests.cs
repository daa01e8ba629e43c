/*
 * Checks the title screen, its links and sign-in, the shutters and the stage select. The tests
 * call TitleUI, TransitionUI and URLJump methods directly, then read button states, positions,
 * opened URLs, printed lines and completed achievements. Escape walks back through the option,
 * inquiry and exit plates, one step per press.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest {

	[Fact]
	public void TitleButtonsAndEscapeMoveBetweenThePlates () {
		// Opening the option disables the start button and hides the ad, and Escape brings both
		// back.
		TitleUI title = Title ();
		OmotenashiManager omote = Find<OmotenashiManager> ("OmotenashiManager");
		title.PressButtonOption ();
		Assert.False (title.button_start_ui.isEnabled);
		Assert.False (omote.adShown);
		Escape ();
		Assert.True (title.button_start_ui.isEnabled);
		Assert.True (omote.adShown);
		// A second Escape raises the exit plate to y 0 and disables the exit button, and a third
		// Escape moves the plate back to y -8.
		Escape ();
		Assert.Equal (0, title.exit_plate.transform.position.y);
		Assert.False (title.button_exit_ui.isEnabled);
		Escape ();
		Assert.Equal (-8, title.exit_plate.transform.position.y);
		Assert.True (title.button_exit_ui.isEnabled);
		// Confirming the exit asks the engine to quit; start then still loads the stage select,
		// with the ad hidden.
		title.PressButtonExit ();
		title.PressButtonExitYes ();
		Assert.True (EngineHost.QuitAsked);
		title.PressButtonStart ();
		Assert.Equal ("stage_select", Application.loadedLevelName);
		Assert.False (omote.adShown);
	}

	[Fact]
	public void LabelsShowTheIdPaddedInThreesAndTheVersion () {
		// The id is padded to nine digits and split into threes, so 12345 becomes 000 012 345; an
		// empty id gives an empty label.
		TitleUI title = Title ("12345");
		Assert.Equal ("ID: 000 012 345", title.userIdLabel.GetComponent<UILabel> ().text);
		Assert.Equal ("Ver. " + BundleVersion.version, title.versionLabel.GetComponent<UILabel> ().text);
		title = Title ("");
		Assert.Equal ("", title.userIdLabel.GetComponent<UILabel> ().text);
	}

	[Fact]
	public void LinksOpenTheirPagesAndTheLogosCompleteAchievements () {
		TitleUI title = Title ();
		title.ShowPolicy ();
		Assert.Equal (ServerUrlManager.KiyakuUrl, EngineHost.OpenedUrl);
		title.ShowCopyright ();
		Assert.Equal (ServerUrlManager.CopyRightUrl, EngineHost.OpenedUrl);
		URLJump jump = null;
		Scene ("title", () => jump = New<URLJump> ("URLJump"));
		// Each logo link opens its own page and completes one achievement, in call order.
		jump.LinkToDortedor ();
		Assert.Equal ("http://www.studio-site.example/sp/", EngineHost.OpenedUrl);
		jump.LinkToDraberel ();
		Assert.Equal ("https://contest-site.example/sp/", EngineHost.OpenedUrl);
		Assert.Equal (new[] { AchievmentEnum.e_0_ようこそDortedorへ, AchievmentEnum.e_1_ようこそちょゲつくへ },
			Find<GameServiceManager> ("GameServiceManager").completed);
	}

	[Fact]
	public void AchievementsAndLeaderboardsSignInFirstAndTheSignInButtonEndsDisabled () {
		TitleUI title = Title ();
		GameServiceManager service = Find<GameServiceManager> ("GameServiceManager");
		Assert.True (title.button_signin.activeSelf);
		// Showing achievements signs in first, prints the achievements line and disables the
		// sign-in button; leaderboards print their own line.
		title.ShowAchievement ();
		Assert.True (service.is_signed_in);
		Assert.Contains ("GameService: achievements", Printed);
		Assert.False (title.button_signin.GetComponent<UIButton> ().isEnabled);
		title.ShowLeaderBoard ();
		Assert.Contains ("GameService: leaderboards", Printed);
		// On iPhone a newly built title hides the sign-in button.
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		Assert.False (Title ().button_signin.activeSelf);
	}

	[Fact]
	public void SignInButtonSignsInOnce () {
		TitleUI title = Title ();
		title.GoogleLogOn ();
		Assert.True (Find<GameServiceManager> ("GameServiceManager").is_signed_in);
		Assert.False (title.button_signin.GetComponent<UIButton> ().isEnabled);
	}

	[Fact]
	public void InquiryOpensTheFormAndEscapeGoesBackToTheOption () {
		TitleUI title = Title ();
		// The inquiry form opens through its manager. From the option, opening the inquiry hides
		// the policy button; the first Escape returns to the option with start still disabled, and
		// the second leaves the option.
		title.ShowOtoiawase ();
		Assert.True (Find<OtoiawaseManager> ("OtoiawaseManager").opened);
		title.PressButtonOption ();
		title.OtoiawaseOpen ();
		Assert.False (title.button_policy.activeSelf);
		Escape ();
		Assert.True (title.button_policy.activeSelf);
		Assert.False (title.button_start_ui.isEnabled);
		Escape ();
		Assert.True (title.button_start_ui.isEnabled);
	}

	[Fact]
	public void ShuttersOpenAndCloseAndTheTitleGoesOnWhenClosed () {
		TitleUI title = Title ();
		// The asserted x positions are the shutters' open and closed ends; closing with the name
		// PressButtonStart then runs the start action, which loads the stage select.
		title.Open ();
		Assert.Equal (-2.04f, title.img_shutter_left.transform.position.x);
		title.Close ("PressButtonStart");
		Assert.Equal (0.16f, title.img_shutter_left.transform.position.x);
		Assert.Equal (-0.35f, title.img_shutter_right.transform.position.x);
		Assert.Equal ("stage_select", Application.loadedLevelName);
		TransitionUI transition = null;
		// TransitionUI's right shutter is checked the same way in a stage scene, closing and then
		// opening.
		Scene ("stage_1", () => transition = Scenes.Fill (New<TransitionUI> ("TransitionUI")));
		transition.Close ();
		Assert.Equal (-0.33f, transition.img_shutter_right.transform.position.x);
		transition.Open ();
		Assert.Equal (1.95f, transition.img_shutter_right.transform.position.x);
	}

	[Fact]
	public void StageSelectLaysOutTwentyButtonsWithTheirLocksAndBolts () {
		// Stage 2 is saved with three bolts and no lock before the scene is built, and time is
		// frozen so the test can show that the stage select sets it back to 1.
		DataBaseV2 db = new DataBaseV2 ();
		Stage st = db.GetStage ("id", "2");
		st.Bolt = 3;
		st.Lock = 0;
		db.UpdateStage (st);
		Time.timeScale = 0;
		Scene ("stage_select", () => Scenes.StageSelect ());
		// Buttons are named 1 to 20. The first three are enabled and the fourth is not, stage 2's
		// button shows the neji_3 sprite, and stage 6's button uses its own sprite at (-0.7,
		// 0.25).
		GameObject[] buttons = Enumerable.Range (1, 20).Select (i => GameObject.Find (i.ToString ())).ToArray ();
		Assert.All (buttons, Assert.NotNull);
		Assert.Equal (new[] { true, true, true, false }, buttons.Take (4).Select (b => b.GetComponent<UIButton> ().isEnabled));
		Assert.Equal ("ui_stage_neji_3", buttons[1].transform.FindChild ("neji_num").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("ui_select_6", buttons[5].GetComponent<UIButton> ().normalSprite);
		Assert.Equal (-0.7f, buttons[5].transform.position.x, 3);
		Assert.Equal (0.25f, buttons[5].transform.position.y, 3);
		Assert.Equal (1, Time.timeScale);
		// Escape from the stage select goes to the title.
		Escape ();
		Assert.Equal ("title", Application.loadedLevelName);
	}
}
