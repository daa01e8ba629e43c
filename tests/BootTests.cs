using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class BootTests : GameTest {

	// Forgets the id that the user check was handed, as if the check never answered
	class ForgetUser : MonoBehaviour {
		void Start () {
			UserIdManager.instance._StrUserId = string.Empty;
		}
	}

	[Fact]
	public void UserCheckHandsOnTheIdAndLoadsSplash () {
		// Scene already runs the first frame, so the asserts expect the check to have answered
		// with "1" and Splash1 to be requested within that one frame.
		Scene ("boot", Scenes.Boot);
		Assert.Equal ("1", UserIdManager.user_id);
		Assert.Equal (new[] { "Splash1" }, loads);
		Assert.NotNull (GameObject.Find ("UserIdManager"));
	}

	[Fact]
	public void UserCheckWithNoIdShowsTheTimeOutAfterThreeSecondsAndGoesOn () {
		Scene ("boot", () => {
			Scenes.Boot ();
			New<ForgetUser> ("ForgetUser");
		});
		// The first frame after the build must load nothing. The sleep of 3100 ms passes the three
		// seconds with 100 ms to spare, so the next frame shows the time-out text and then the
		// splash load.
		EngineHost.Frame ();
		Assert.Empty (loads);
		Thread.Sleep (3100);
		EngineHost.Frame ();
		Assert.Contains ("The user check timed out.", Printed);
		Assert.Equal (new[] { "Splash1" }, loads);
	}

	[Fact]
	public void SoundButtonsStoreTheSettingThatLoadSettingsAndTheTitleApply () {
		TitleUI title = Title ();
		title.SoundOff ();
		Assert.True (title.button_sound_on.activeSelf);
		Assert.False (title.button_sound_off.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		// Putting the volume back to 1 means the 0 read on the next line can only come from
		// LoadSettings applying the stored setting.
		AudioListener.volume = 1;
		Scene ("title", () => New<LoadSettings> ("LoadSettings"));
		Assert.Equal (0, AudioListener.volume);
		title.SoundOn ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, new DataBaseV2 ().GetSound ());
		// With the listener at 0.5, building the title again is expected to leave 0 in the save
		// data, even though SoundOn had just stored 1.
		AudioListener.volume = 0.5f;
		Title ();
		Assert.Equal (0, new DataBaseV2 ().GetSound ());
	}

	[Fact]
	public void OpeningClosesTheShutterAndLoadsStageOneAfterAWhile () {
		Opening opening = null;
		Scene ("Opening", () => {
			opening = New<Opening> ("Opening");
			opening.gameObject.AddComponent<Animator> ();
			opening.shutter = Scenes.Fill (New<TransitionUI> ("TransitionUI")).gameObject;
		});
		Assert.True (opening.GetComponent<Animator> ().GetBool ("start"));
		opening.ShutterClose ();
		Assert.Equal (0.13f, Find<TransitionUI> ("TransitionUI").img_shutter_left.transform.position.x);
		EngineHost.Frame ();
		Assert.Empty (loads);
		// The frame before the sleep shows that nothing loads early. After 850 ms, the next frame
		// is expected to have asked for stage_1.
		Thread.Sleep (850);
		EngineHost.Frame ();
		Assert.Equal ("stage_1", loads[0]);
	}

	[Fact]
	public void MusicOutlivesLoadsALaterCopyHandsOverItsClipAndTheStagesSwitchTracks () {
		Scene ("boot", Scenes.Boot);
		MusicSingleton music = MusicSingleton.Instance;
		Assert.True (music.bgm_01.isPlaying);
		AudioClip stageOneClip = new AudioClip ();
		MusicSingleton copy = null;
		Scene ("stage_1", () => {
			copy = Scenes.Fill (New<MusicSingleton> ("MusicSingleton"));
			copy.bgm_01.clip = stageOneClip;
		});
		Assert.False (copy);
		Assert.True (music);
		Assert.Same (stageOneClip, music.bgm_01.clip);
		music.PlayBGM02 ();
		Assert.False (music.bgm_01.isPlaying);
		Assert.True (music.bgm_02.isPlaying);
		music.PlayBGM01 ();
		Assert.True (music.bgm_01.isPlaying);
		Assert.False (music.bgm_02.isPlaying);
	}

	[Fact]
	public void MenuUnfreezesTimeAndShowsThePopUpAndTheAd () {
		// Time is frozen first, so the assert after the build shows that the menu set the time
		// scale back to 1.
		Time.timeScale = 0;
		Scene ("menu", () => {
			New<OmotenashiManager> ("OmotenashiManager");
			New<Menu> ("Menu");
		});
		Assert.Equal (1, Time.timeScale);
		Assert.True (Find<OmotenashiManager> ("OmotenashiManager").adShown);
		Assert.Contains ("Omotenashi: pop-up", Printed);
	}

	[Fact]
	public void MessagesShowTheirTextsAndTheProductPageNamesTheProduct () {
		Scene ("boot", Scenes.Boot);
		MessageManager.instance.Show (MessageManager.MessageTag.Error);
		MessageManager.instance.Show ("A plain text.");
		Assert.Contains ("An error occurred.", Printed);
		Assert.Contains ("A plain text.", Printed);
		Assert.Equal ("sample", ProductManager.productName);
		Assert.Equal ("https://store.example/product/sample/", ProductManager.productPage);
	}

	[Fact]
	public void SQLiteManagerIsOneKeptObjectWithOneHandlePerName () {
		SQLiteAsync handle = SQLiteManager.Instance.GetSQLiteAsync ("a.db");
		// A frame and a level load come between the first request and the later ones. This shows
		// that both the kept object and its handle for each name outlive the load.
		EngineHost.Frame ();
		Application.LoadLevel ("title");
		Assert.Same (handle, SQLiteManager.Instance.GetSQLiteAsync ("a.db"));
		Assert.NotSame (handle, SQLiteManager.Instance.GetSQLiteAsync ("b.db"));
		Assert.Same (SQLiteManager.Instance.gameObject, GameObject.Find ("SQLiteManager"));
	}

	[Fact]
	public void SaveDataStartsWithStageOneOpenAndKeepsWhatIsWritten () {
		DataBaseV2 db = new DataBaseV2 ();
		// A Lock of 0 means open: stage 1 starts open, while stages 2 and 20 start locked.
		Assert.Equal (new[] { 0, 1, 1 }, new[] { "1", "2", "20" }.Select (id => db.GetStage ("id", id).Lock));
		Assert.Equal ("stage_20", db.GetStage ("id", "20").Name);
		Assert.Equal (new[] { 1, 0, 0, 0 }, new[] { db.GetSound (), db.GetAllBoltCount (), db.GetDeathCount (), db.GetClearCount () });
		Stage st = db.GetStage ("name", "stage_7");
		st.Bolt = 2;
		st.Lock = 0;
		db.UpdateStage (st);
		db.IncDeath ();
		db.IncClear ();
		db.GameClear ();
		// Closing and opening a new instance makes the asserts read back what was stored, not
		// state held in memory.
		db.Close ();
		db = new DataBaseV2 ();
		Assert.False (db.GetStage ("id", "7").IsLock ());
		// The total of 2 bolts is stage 7's Bolt of 2, because every other stage starts at 0.
		Assert.Equal (new[] { 2, 1, 1 }, new[] { db.GetAllBoltCount (), db.GetDeathCount (), db.GetClearCount () });
		Assert.True (db.IsGameClear ());
	}
}
