using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest {

	/// <summary>
	/// Both properties look their object up on each use, so they follow the scene of the latest
	/// Stage build.
	/// </summary>
	static ResultUI Result {
		get { return Find<ResultUI> ("ResultUI"); }
	}

	static GameServiceManager Service {
		get { return Find<GameServiceManager> ("GameServiceManager"); }
	}

	[Fact]
	public void RobotRollsAgainstItsMotionPicksUpBoltsAndDiesOnce () {
		Player player = null;
		WindMachineSwitcher sw = null;
		Stage ("stage_5", () => {
			player = Robot ();
			sw = WindMachine<LeftWindMachine> (new Vector3 (0, 5, 0));
			New<KillTriger> ("Cutter");
			New<MotionPlate> ("MotionPlate").gameObject.AddComponent<Animator> ();
			New<Collider2D> ("Bolt", null, "Bolt");
		});
		Assert.True (Find<Animator> ("MotionPlate").GetBool ("vertical_flag"));
		// The robot stays kinematic until its CallBackTransform message, which is sent by hand
		// here.
		Assert.True (player.rigidbody2D.isKinematic);
		player.SendMessage ("CallBackTransform");
		Assert.False (player.rigidbody2D.isKinematic);
		Find<PauseUI> ("PauseUI").PressStart ();
		player.rigidbody2D.velocity = new Vector2 (0.2f, 0);
		EngineHost.Frame ();
		// The spin is expected to oppose the motion: 0.2 × 50 × 3 = 30, so after one frame the
		// angular velocity is -30 times the frame step.
		Assert.Equal (-0.2f * 50 * 3 * EngineHost.FrameStep, player.rigidbody2D.angularVelocity, 4);
		player.SendMessage ("OnTriggerEnter2D", Find<Collider2D> ("Bolt"));
		Assert.Null (GameObject.Find ("Bolt"));
		Assert.Equal ("ui_stage_neji_1", Result.got_neji_num.spriteName);
		// The cutter is touched twice but only one death is expected to be stored, so a second
		// contact after death does not count again.
		GameObject.Find ("Cutter").SendMessage ("OnTriggerEnter2D");
		GameObject.Find ("Cutter").SendMessage ("OnTriggerEnter2D");
		Assert.Equal (1, new DataBaseV2 ().GetDeathCount ());
		Assert.True (player.GetComponents<AudioSource> ()[0].isPlaying);
		Assert.True (player.GetComponent<Animator> ().GetBool ("death_flag"));
		Assert.True (Find<Animator> ("Goal").GetBool ("game_over"));
		sw.OnTapDown ();
		EngineHost.SendApplicationPause (true);
		// After a tap and then a pause event, the switch is expected to be off.
		Assert.False (sw.isOn ());
	}

	[Fact]
	public void EnteringTheGoalSlidesToTheNearerPartThenTheGoalAnimates () {
		Player player = null;
		Stage ("stage_5", () => player = Robot ());
		player.SendMessage ("CallBackTransform");
		Find<PauseUI> ("PauseUI").PressStart ();
		player.transform.position = new Vector3 (3, 0, 0);
		player.SendMessage ("OnTriggerEnter2D", GameObject.Find ("Goal").AddComponent<Collider2D> ());
		Assert.True (player.rigidbody2D.isKinematic);
		EngineHost.Frame ();
		// Starting at x 3, the robot is nearer GoalComp1 at 4 than GoalComp2 at 6. In one frame it
		// is expected to move one frame step toward 4.
		Assert.Equal (3 + EngineHost.FrameStep, player.transform.position.x, 4);
		player.SendMessage ("OnTriggerEnter2D", Find<Collider2D> ("GoalComp1"));
		EngineHost.Frame ();
		Assert.True (player.GetComponent<Animator> ().GetBool ("right_goal_flag"));
		Assert.True (Find<Animator> ("Goal").GetBool ("goal"));
		// Reaching the part is expected to set the goal flags and flip the goal by setting
		// localScale.x to -1.
		Assert.Equal (-1, GameObject.Find ("Goal").transform.localScale.x);
	}

	[Fact]
	public void GoalCallbacksShowTheResultCloseTheShutterAndReloadOnGameOver () {
		Stage ("stage_5", () => Robot ());
		PauseUI pause = Find<PauseUI> ("PauseUI");
		pause.PressStart ();
		GoalTriger goal = Find<GoalTriger> ("Goal");
		goal.SendMessage ("AnimationCallBack");
		Assert.True (goal.GetComponent<AudioSource> ().isPlaying);
		Assert.True (Result.result_comment.enabled);
		Assert.False (pause.got_neji_num.activeSelf);
		goal.GameOverAnimation ();
		Assert.True (goal.GetComponent<Animator> ().GetBool ("game_over"));
		goal.CloseShutter ();
		Assert.Equal (0.13f, Find<TransitionUI> ("TransitionUI").img_shutter_left.transform.position.x);
		goal.CallBackGameOver ();
		Assert.Equal (new[] { "stage_5" }, loads);
	}

	[Fact]
	public void ResultShowsTheBoltsSavesTheStageAndReports () {
		Stage ("stage_1");
		ResultUI result = Result;
		Assert.False (result.result_comment.enabled);
		for (int i = 0; i < 3; i++) {
			result.GetBolt ();
		}
		// With the atlas from Stage, the comment's x scale is its sprite width over 100. Three
		// bolts give ui_comment_3, which is 250 wide, so the scale is 2.5; one bolt in the next
		// test gives 150 / 100 = 1.5.
		result.Result ();
		Assert.Equal ("ui_comment_3", result.result_comment.spriteName);
		Assert.Equal (2.5f, result.result_comment.transform.localScale.x);
		Assert.Equal ("neji_UI", result.result_screw3.spriteName);
		Assert.True (result.light.active);
		Assert.True (result.button_goto_next_ui.isEnabled);
		DataBaseV2 db = new DataBaseV2 ();
		// Clearing stage 1 stores its 3 bolts and opens stage 2, while stage 3 stays locked.
		Assert.Equal (3, db.GetStage ("id", "1").Bolt);
		Assert.Equal (0, db.GetStage ("id", "2").Lock);
		Assert.Equal (1, db.GetStage ("id", "3").Lock);
		Assert.Equal (1, db.GetClearCount ());
		Assert.Equal (new[] { AchievmentEnum.e_2_はじめてのお迎え }, Service.completed);
		Assert.Equal (3, Service.scores[LeaderBoardEnum.e_0_集めたネジの数]);
		// Each navigation call adds one load, in order: replay, next stage, stage select.
		result.PlayAgain ();
		result.GotoNextStage ();
		result.GotoStageSelect ();
		Assert.Equal (new[] { "stage_1", "stage_2", "stage_select" }, loads);
	}

	[Fact]
	public void OneBoltShowsOneScrewAndNoLight () {
		Stage ("stage_5");
		Result.GetBolt ();
		Result.Result ();
		Assert.Equal ("neji_UI", Result.result_screw1.spriteName);
		// Only the first screw is set for one bolt; the second keeps no sprite name.
		Assert.Null (Result.result_screw2.spriteName);
		Assert.False (Result.light.active);
		Assert.Equal (1.5f, Result.result_comment.transform.localScale.x);
	}

	// Only the highest tier reached is reported, and the top one needs exactly 60
	[Fact]
	public void BoltAchievementsStepAtTwentyFortyAndSixty () {
		Stage ("stage_5");
		DataBaseV2 db = new DataBaseV2 ();
		Stage st = db.GetStage ("id", "1");
		// The totals lie on either side of each step. Only stage 1 changes and every other stage
		// holds 0, so the stored total equals st.Bolt.
		foreach (int total in new[] { 19, 20, 39, 40, 59, 60, 61 }) {
			st.Bolt = total;
			db.UpdateStage (st);
			// Clearing before each call lets SingleOrDefault see only this call's report; two
			// reports at once would fail the assert.
			Service.completed.Clear ();
			Result.UpdateDatabase ();
			AchievmentEnum? expected = total == 60 ? AchievmentEnum.e_7_たつじんロボ : total >= 40 ? AchievmentEnum.e_6_じゅくれんロボ
				: total >= 20 ? AchievmentEnum.e_5_みならいロボ : (AchievmentEnum?)null;
			Assert.Equal (expected, Service.completed.Cast<AchievmentEnum?> ().SingleOrDefault ());
		}
	}

	[Fact]
	public void DeathAndClearAchievementsStepAtTheirCounts () {
		Stage ("stage_5");
		// The counts start at 1 because a fresh save starts with no deaths or clears.
		for (int death = 1; death <= 20; death++) {
			Service.completed.Clear ();
			Result.UpdateDeath ();
			AchievmentEnum? expected = death >= 20 ? AchievmentEnum.e_10_不屈のヒーロー : death >= 10 ? AchievmentEnum.e_9_めげないこころ : (AchievmentEnum?)null;
			Assert.Equal (expected, Service.completed.Cast<AchievmentEnum?> ().SingleOrDefault ());
		}
		for (int clear = 1; clear <= 50; clear++) {
			Service.completed.Clear ();
			Result.UpdateClear ();
			AchievmentEnum? expected = clear >= 50 ? AchievmentEnum.e_12_からくりマイスター : clear >= 30 ? AchievmentEnum.e_11_探検家 : (AchievmentEnum?)null;
			Assert.Equal (expected, Service.completed.Cast<AchievmentEnum?> ().SingleOrDefault ());
		}
	}

	[Fact]
	public void FirstClearOfTheLastStageGoesThroughTheEndingOnce () {
		Stage ("stage_20");
		Result.Result ();
		// On stage 20 the next-stage button is off, and GotoNextStage is expected to load nothing.
		Assert.False (Result.button_goto_next_ui.isEnabled);
		Assert.Contains (AchievmentEnum.e_4_英雄コロリ, Service.completed);
		Result.GotoNextStage ();
		Assert.Empty (loads);
		Result.GotoStageSelect ();
		// The first clear sends stage select to the Ending scene instead. EndingFinished then
		// loads stage_select and removes the switcher.
		Assert.Equal (new[] { "Ending" }, loads);
		EndingSwitcher ending = Find<EndingSwitcher> ("EndingSwitcher");
		ending.SendMessage ("EndingFinished");
		Assert.Equal ("stage_select", loads.Last ());
		Assert.Null (GameObject.Find ("EndingSwitcher"));
		// On a later build of stage 20, replaying is expected to reload stage_20 as usual.
		Stage ("stage_20");
		Result.Result ();
		Result.PlayAgain ();
		Assert.Equal ("stage_20", loads.Last ());
	}

	[Fact]
	public void ResumingTheAppPausesTheStageAndChecksTheUserAgain () {
		Stage ("stage_5");
		Find<PauseUI> ("PauseUI").PressStart ();
		// False means the app is resuming. The stage is expected to be paused with time stopped,
		// and the user check is expected to run again.
		EngineHost.SendApplicationPause (false);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("1", UserIdManager.user_id);
	}
}
