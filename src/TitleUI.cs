using UnityEngine;

public class TitleUI : MonoBehaviour {
    // メインカメラ
    public GameObject main_camera;

    // タイトル画面のUIパーツ
    public UIButton button_start_ui;
    public UIButton button_option_ui;
    public UIButton button_exit_ui;

    // オプション画面のUIパーツ
    public UIButton button_option_exit_ui;
    public UIButton logo_dortedor_ui;
    public UIButton logo_draberel_ui;

    // ボタンオブジェクト
    public GameObject button_start;
    public GameObject button_option;
    public GameObject button_exit;
    public GameObject button_signin;
    public GameObject button_option_exit;
    public GameObject button_sound_on;
    public GameObject button_sound_off;
    public GameObject button_achievement;
    public GameObject button_policy;
    public GameObject button_leaderboard;
	public GameObject button_otoiawase;
	public GameObject button_copyright;

    public GameObject copyright;
	
	public GameObject exit_plate;
	public GameObject option_plate;
	public GameObject otoiawase_plate;

	// シャッター
    public GameObject img_shutter_left;
    public GameObject img_shutter_right;
	
	
	//追加
	public GameObject userIdLabel;
	public GameObject versionLabel;
	
    // おもてなし管理
    OmotenashiManager omote;

    // サービスマネージャ
    GameServiceManager service;

    OtoiawaseManager otoiawaseManager;

    // サウンドマネージャ
    public AudioSource audioSource;
	
	 //アニメーション制御用
    TweenPosition[] exitTweens;
    TweenPosition[] optionTweens;
	TweenPosition[] otoiawaseTweens;

    // データベースマネージャ
    DataBaseV2 mydb;


    // バージョン
    public string version;
    // ユーザID
    public string userId;


    // 画面の状態
    public enum State {
        /// <summary>
        /// First member, so the state field starts as title without any assignment.
        /// </summary>
        title,
        option,
		otoiawase,
        exit,
        copyright,
        /// <summary>
        /// Transient state while a plate tween runs after Escape. Update has no case for it, so
        /// Escape does nothing until a tween delegate moves to a resting state.
        /// </summary>
        exit_playing
    }
    // 画面の状態
	State state;
    
    // シングルトン音楽
    GameObject singleton;

    void Start() {
        // サウンドONボタン非表示
        button_sound_on.SetActive(false);

        copyright.SetActive(false);

        // シングルトン探し
        singleton = GameObject.Find("MusicSingleton");

        // おもてなし探し
        omote = GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>();

        // サービスマネージャ探し
        service = GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>();

        // 問い合わせマネージャ探し
        otoiawaseManager = GameObject.Find("OtoiawaseManager").GetComponent<OtoiawaseManager>();
             
        // データベースマネージャ生成
        mydb = new DataBaseV2();

        
        // タイトルBGM
        if(singleton != null) {
            // Skipped when no object named MusicSingleton is in the scene.
            singleton.SendMessage("PlayBGM01");
        }


        // ラベル表示
        // UILabelを取得
        UILabel userIdLabelTxt = userIdLabel.GetComponent<UILabel>();
        UILabel versionLabelTxt = versionLabel.GetComponent<UILabel>();

        // ユーザIDがあったら整形してセット
        version = BundleVersion.version;
        userId = UserIdManager.user_id;
        string zero = string.Empty;
        // The ID is left-padded with zeros to nine characters, then split into groups of three and
        // appended to the label's existing text. For example, 12345 becomes 000012345, then 000
        // 012345, then 000 012 345. An ID longer than nine characters gets no padding, and a null
        // or empty ID blanks the label.
        if (userId != string.Empty && userId != null) {
            for (int i = 0; i < (9 - userId.Length); i++) {
                zero = zero + "0";
            }
            userId = zero + userId;
            userId = userId.Insert(3, " ");
            // Index 7 counts the space just inserted at 3, so this space lands after the sixth
            // digit.
            userId = userId.Insert(7, " ");
            userIdLabelTxt.text = userIdLabelTxt.text + userId;
        } else {
            userIdLabelTxt.text = string.Empty;
        }
        versionLabelTxt.text = versionLabelTxt.text + version;


        // アニメーション代入
        exitTweens = exit_plate.GetComponents<TweenPosition>();
        optionTweens = option_plate.GetComponents<TweenPosition>();
		otoiawaseTweens = otoiawase_plate.GetComponents<TweenPosition>();

        // On other platforms the sign-in button keeps whatever active state the scene gave it.
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
            button_signin.SetActive(true); // グーグルサインインボタン表示
        }

        // すでにログインしていたらサインインボタン無効化
        if (service.is_signed_in) {
            UIButton gg_login = button_signin.GetComponent<UIButton>();
            gg_login.isEnabled = false;
        }

        // すでになっているなら音だけ切る
        if(AudioListener.volume < 1.0f) {
            // A volume below 1 is read as muted. SoundOff resyncs the on/off buttons and writes
            // false to the database again.
            SoundOff();
        }
        
    }

    /// <summary>
    /// Sign-in is started only when not signed in, but both branches leave the sign-in button
    /// disabled.
    /// </summary>
    public void GoogleLogOn() {
        UIButton gg_login = button_signin.GetComponent<UIButton>();
        if (!service.is_signed_in) {
            service.LogOn(null, null);
            gg_login.isEnabled = false;
        } else if (service.is_signed_in) {
            gg_login.isEnabled = false;
        }
    }

	// Update is called once per frame
	void Update () {

        // Escキーを入れたら表示
        // exit プレート表示
        // option プレート表示
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Each plate case sets exit_playing first. That makes the called method's own guarded
            // state change (which expects title, exit, otoiawase or option) skip, so the state
            // stays exit_playing until the tween delegate fires.
            switch(state) {
                case State.title:
                    StateChange(State.exit_playing);
                    PressButtonExit();
                    exitTweens[0].ResetToBeginning();
                    exitTweens[0].Play();
                    break;
                case State.exit:
                    StateChange(State.exit_playing);
                    PressButtonExitNo();
                    exitTweens[1].ResetToBeginning();
                    exitTweens[1].Play();
                    break;
				case State.otoiawase:
					StateChange(State.exit_playing);
					OtoiawaseClose();
					otoiawaseTweens[1].ResetToBeginning();
					otoiawaseTweens[1].Play();
					break;
                case State.option:
                    StateChange(State.exit_playing);
                    PressButtonOptionExit();
                    optionTweens[1].ResetToBeginning();
                    optionTweens[1].Play();
                    break;
                case State.copyright:
                    StateChange(State.option);
                    HideCopyright();
                    break;
            }
        }
	}

    // プレートのTweenが終わった時の処理
    public void ExitTweenDelegate() {
        // Acts only in exit_playing; in any other state, a finished tween leaves the state alone.
        if(state == State.exit_playing) {
            StateChange(State.exit);
        }
    }

    public void ExitNoTweenDelegate() {
        if (state == State.exit_playing) {
            StateChange(State.title);
        }
    }

    public void OptionExitTweenDelegate() {
        if (state == State.exit_playing) {
            StateChange(State.title);
        }
    }
	
	/// <summary>
	/// Returns to option rather than title, since OtoiawaseOpen only changes state from option.
	/// </summary>
	public void OtoiawaseExitTweenDelegate() {
        if (state == State.exit_playing) {
            StateChange(State.option);
        }
    }

    // タイトルからステージ選択
    public void PressButtonStart() {
        audioSource.Play();
        omote.HideAd();
        Application.LoadLevel("stage_select");
    }
    
    // タイトルからoption
    public void PressButtonOption() {
        // The state changes only from title, but the sound, control disabling and HideAd run in
        // any state.
        if(state == State.title) {
            StateChange(State.option);
        }
        audioSource.Play();

        button_start_ui.isEnabled = false;
        button_option_ui.isEnabled = false;
        button_exit_ui.isEnabled = false;
        logo_dortedor_ui.isEnabled = false;
        logo_draberel_ui.isEnabled = false;

        omote.HideAd();
   
    }

    // optionからタイトル
    public void PressButtonOptionExit() {
        // Escape reaches this with the state already exit_playing, leaving OptionExitTweenDelegate
        // to set title.
        if (state == State.option) {
            StateChange(State.title);
        }
        audioSource.Play();

        button_start_ui.isEnabled = true;
        button_option_ui.isEnabled = true;
        button_exit_ui.isEnabled = true;
        logo_dortedor_ui.isEnabled = true;
        logo_draberel_ui.isEnabled = true;

        omote.ShowAd();
    }

    // 音をオンに
    public void SoundOn() {
        // The click plays before the volume is raised. SetSound stores the choice.
        audioSource.Play();
        button_sound_on.SetActive(false);
        button_sound_off.SetActive(true);
        AudioListener.volume = 1.0f;

        mydb.SetSound(true);
    }

    // 音をオフに
    public void SoundOff() {
        // Plays no click. Start also calls this to resync a muted volume.
        button_sound_on.SetActive(true);
        button_sound_off.SetActive(false);
        AudioListener.volume = 0.0f;

        mydb.SetSound(false);
    }
	
	public void ShowCopyright() {
        Application.OpenURL(ServerUrlManager.CopyRightUrl);
    }
	
	public void HideCopyright() {
		copyright.SetActive(false);
        button_option_exit_ui.isEnabled = true;
	}
    
    // 規約を表示
    public void ShowPolicy() {
        audioSource.Play();
		Application.OpenURL(ServerUrlManager.KiyakuUrl);
    }

    // 実績表示
    public void ShowAchievement() {
        audioSource.Play();

        if (!service.is_signed_in) {
            // When not signed in, ShowAchievements is passed to LogOn as its first argument
            // instead of being called here. GoogleLogOn then disables the sign-in button.
            service.LogOn(service.ShowAchievements, null);
        } else if(service.is_signed_in) {
            service.ShowAchievements();
        }

        GoogleLogOn();
    }

    // リーダーボード表示
    public void ShowLeaderBoard() {
        audioSource.Play();

        if (!service.is_signed_in) {
            service.LogOn(service.ShowLeaderBoards, null);
        } else if (service.is_signed_in) {
            service.ShowLeaderBoards();
        }

        GoogleLogOn();
    }
	
	public void ShowOtoiawase() {
        otoiawaseManager.OpenOtoiawase();

    }
    
    // タイトルからexit
    public void PressButtonExit() {
        // Same pattern as PressButtonOption: the state changes only from title, while the controls
        // are disabled and the ad hidden in any state.
        if (state == State.title) {
            StateChange(State.exit);
        }
        audioSource.Play();

        button_start_ui.isEnabled = false;
        button_option_ui.isEnabled = false;
        button_exit_ui.isEnabled = false;
        logo_dortedor_ui.isEnabled = false;
        logo_draberel_ui.isEnabled = false;

        omote.HideAd();
    }

    // exitからタイトル
    public void PressButtonExitNo() {
        // From Escape the state is already exit_playing, and ExitNoTweenDelegate finishes the move
        // to title.
        if (state == State.exit) {
            StateChange(State.title);
        }
        audioSource.Play();

        button_start_ui.isEnabled = true;
        button_option_ui.isEnabled = true;
        button_exit_ui.isEnabled = true;
        logo_dortedor_ui.isEnabled = true;
        logo_draberel_ui.isEnabled = true;

        omote.ShowAd();
    }

    public void PressButtonExitYes() {
        Application.Quit();
    }
	
	public void OtoiawaseOpen() {
        // The state changes only from option. All seven option buttons, both sound buttons
        // included, are hidden.
        if (state == State.option) {
            StateChange(State.otoiawase);
        }
		
		button_achievement.SetActive(false);
		button_leaderboard.SetActive(false);
		button_policy.SetActive(false);
		button_otoiawase.SetActive(false);
		button_sound_on.SetActive(false);
		button_sound_off.SetActive(false);
		button_copyright.SetActive(false);
    }
	
	public void OtoiawaseClose() {
        if (state == State.otoiawase) {
            StateChange(State.option);
        }
		
		button_achievement.SetActive(true);
		button_leaderboard.SetActive(true);
		button_policy.SetActive(true);
		button_otoiawase.SetActive(true);
		// Exactly one sound button returns, chosen from the current volume by the same below-1
		// rule Start uses.
		button_sound_on.SetActive(AudioListener.volume < 1.0f);
		button_sound_off.SetActive(AudioListener.volume >= 1.0f);
		button_copyright.SetActive(true);
    }


    public void GotoExit() {
    }

    // 状態を代入
    void StateChange(State st) {
        // The only place the state field is written.
        state = st;
    }

    // シャッターを閉じる
    public void Close(string next_function) {
        // Both shutters slide for 0.5 s after a 0.1 s delay. Only the right one carries
        // oncomplete, so iTween calls the method named by next_function on this GameObject when
        // that tween ends, about 0.6 s after the call.
        iTween.MoveTo(img_shutter_left, iTween.Hash(
            "x", 0.16,
            "easeType", "easeOutExpo",
            "loopType", "none",
            "time", 0.5,
            "delay", 0.1
        ));
        iTween.MoveTo(
            img_shutter_right,
            iTween.Hash(
                "x", -0.35,
                "easeType", "easeOutExpo",
                "loopType", "none",
                "time", 0.5,
                "delay", 0.1,
                "oncomplete", next_function,
                "oncompletetarget", this.gameObject
            )
        );
    }

    // シャッターを開
    public void Open() {
        // Same timing as Close, with no completion callback.
        iTween.MoveTo(img_shutter_left, iTween.Hash(
            "x", -2.04,
            "easeType", "easeOutExpo",
            "loopType", "none",
            "time", 0.5,
            "delay", 0.1
        ));
        iTween.MoveTo(
            img_shutter_right,
            iTween.Hash(
                "x", 1.85,
                "easeType", "easeOutExpo",
                "loopType", "none",
                "time", 0.5,
                "delay", 0.1
            )
        );
    }
}
