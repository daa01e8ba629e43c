/*
 * Runs the stage result screen and records progress. GetBolt counts bolts during play and updates
 * the counter sprite. Result reveals the hidden comment, bolt sprites and buttons, and then
 * UpdateDatabase saves the stage and reports achievements and the leaderboard score. UpdateDeath
 * and UpdateClear raise counters in DataBaseV2 and unlock tiered achievements. The navigation
 * methods play a button sound and load scenes, while CheckGameClear sends the first clear of stage
 * 20 to the Ending scene instead.
 */
using UnityEngine;
using System;

public class ResultUI : MonoBehaviour {
	
	private int num_screw;
	public UISprite got_neji_num;
	public UISprite result_comment;
	public UISprite result_screw1;
	public UISprite result_screw2;
	public UISprite result_screw3;
	public UISprite light;
	public UIButton button_goto_next_ui;
	public GameObject button_play_again;
	public GameObject button_goto_next;
	public GameObject button_goto_stage_select;
	private GameObject pauseUI;
	public AudioSource button_se_1;
	public UIAtlas ui_atlas; 
	private GameServiceManager gameServiceManager;
	string stageFirstName = "stage_";
	DataBaseV2 db; 
	bool clear;
	public GameObject endingSwticher;
	void Awake () {
		pauseUI = GameObject.Find("PauseUI");
	}

	// Use this for initialization
	void Start () {
		result_comment.enabled = false;
		result_screw1.active = false;
		result_screw2.active = false;
		result_screw3.active = false;
		light.active = false;
		clear = false;
		
		button_play_again.active = false;
		button_goto_next.active = false;
		button_goto_stage_select.active = false;

		gameServiceManager = GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>();
		// EndingSwitcher is looked up only when no reference was assigned and the scene name
		// contains 20.
		if(endingSwticher == null && Application.loadedLevelName.Contains("20"))
		{
			endingSwticher = GameObject.Find("EndingSwitcher");
		}

		db = new DataBaseV2();
	}

	// Update is called once per frame
	void Update () {
	}

	public void Result()
	{
		result_comment.enabled = true;
		result_screw1.active = true;
		result_screw2.active = true;
		result_screw3.active = true;
		
		button_play_again.active = true;
		button_goto_next.active = true;
		if(Application.loadedLevelName == "stage_20")
		{
			//最終ステージには次がない
			button_goto_next_ui.isEnabled = false;
		}
		button_goto_stage_select.active = true;
		
		string num_str = num_screw.ToString();
		result_comment.spriteName = "ui_comment_" + num_str;
		
		// The comment sprite is scaled against ui_comment_0, so a sprite 300 wide against a base
		// 200 wide gives an x scale of 1.5.
		float defaultWidthSize = ui_atlas.GetSprite("ui_comment_0").width;
		float defaultHeightSize = ui_atlas.GetSprite("ui_comment_0").height;
		
		float spriteWidthSize = ui_atlas.GetSprite("ui_comment_" + num_str).width;
		float spriteHeightSize = ui_atlas.GetSprite("ui_comment_" + num_str).height;
		result_comment.transform.localScale = new Vector3(spriteWidthSize/defaultWidthSize,spriteHeightSize/defaultHeightSize,1);

		// Each threshold fills one more bolt sprite. Two bolts fill the first two sprites, and
		// only three or more also show the light.
		if(num_screw > 0)
		{
			result_screw1.spriteName = "neji_UI";
		}
		if(num_screw > 1)
		{
			result_screw2.spriteName = "neji_UI";
		}
		if(num_screw > 2)
		{
			result_screw3.spriteName = "neji_UI";
			light.active = true;
		}

		UpdateDatabase();
	}

	public void UpdateDatabase(){
		if(Application.loadedLevelName.IndexOf(stageFirstName) >= 0)
		{
			//DataBase
			Stage st = new Stage();

			string stage = Application.loadedLevelName;

			// The stage number is the text after the stage_ prefix, so stage_7 gives 7. The name
			// must end in digits there for int.Parse to succeed.
			int stageNumber = int.Parse(stage.Substring(stageFirstName.Length));
			
			st.Id = stageNumber;
			st.Name = stage;
			st.Bolt = num_screw;
			// Saving writes Lock 0 for the finished stage, and UpdateClear then counts one more
			// clear.
			st.Lock = 0;

			db.UpdateStage(st);
			UpdateClear();

			//Achievment
			switch(stageNumber)
			{
				case 1:
					gameServiceManager.Complete(AchievmentEnum.e_2_はじめてのお迎え);
					break;
				case 11:
					gameServiceManager.Complete(AchievmentEnum.e_3_ギミックマスター);
					break;
				case 20:
					gameServiceManager.Complete(AchievmentEnum.e_4_英雄コロリ);
					break;
			}

			//ネジ集めた系の実績
			int boltCount = db.GetAllBoltCount();
			// One bolt tier is completed per call: exactly 60 gives the top tier, otherwise 40 or
			// more gives the middle tier and 20 or more the lowest.
			if(boltCount == 60)
			{
				gameServiceManager.Complete(AchievmentEnum.e_7_たつじんロボ);
			}
			else if(boltCount >= 40)
			{
				gameServiceManager.Complete(AchievmentEnum.e_6_じゅくれんロボ);
			}
			else if(boltCount >= 20)
			{
				gameServiceManager.Complete(AchievmentEnum.e_5_みならいロボ);
			}
			//リーダーボード
			gameServiceManager.SendScore(LeaderBoardEnum.e_0_集めたネジの数, boltCount);
			// CheckGameClear diverts to the ending only when clear is set, which happens only
			// after a stage scene has been saved.
			clear = true;
		}

	}

	public void UpdateDeath(){
		db.IncDeath();
		int deathCount = db.GetDeathCount();
		// Player.Death messages this method. Twenty or more deaths completes the higher
		// achievement, and 10 to 19 completes the lower one.
		if(deathCount >= 20)
		{
			gameServiceManager.Complete(AchievmentEnum.e_10_不屈のヒーロー);
		}
		else if(deathCount >= 10)
		{
			gameServiceManager.Complete(AchievmentEnum.e_9_めげないこころ);
		}
	}

	public void UpdateClear(){
		db.IncClear();
		int clearCount = db.GetClearCount();
		if(clearCount >= 50)
		{
			gameServiceManager.Complete(AchievmentEnum.e_12_からくりマイスター);
		}
		else if(clearCount >= 30)
		{
			gameServiceManager.Complete(AchievmentEnum.e_11_探検家);
		}
	}

	public void GetBolt()
	{
		num_screw++;
		// The counter sprite name follows the count, so the second bolt selects ui_stage_neji_2.
		got_neji_num.spriteName = "ui_stage_neji_" + num_screw.ToString();
	}

	public void PlayAgain()
	{
		button_se_1.Play();
		// The reload is skipped when CheckGameClear has already loaded the Ending scene.
		if(!CheckGameClear(Application.loadedLevelName)){
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	void OnApplicationPause(bool pauseStatus){
		// On resuming, not on pausing, it tells PauseUI to pause and starts the DataBaseV2 check
		// coroutine.
		if(!pauseStatus)
		{
			pauseUI.SendMessage("Pause");
			StartCoroutine(db.CheckUserMaster());
		}
	}

	public void GotoNextStage()
	{
		button_se_1.Play();
		if(Application.loadedLevelName.IndexOf(stageFirstName) >= 0)
		{
			string stage = Application.loadedLevelName;
			int stageNumber = int.Parse (stage.Substring(stageFirstName.Length));

			int next = stageNumber + 1;
			
			// The number's text is swapped in the name, so stage_9 becomes stage_10. next must lie
			// from 1 to 20, so nothing loads after stage_20.
			string nextStage = stage.Replace(stageNumber.ToString(), next.ToString());

			if(next > 0 && next < 21){
				Application.LoadLevel(nextStage);
			}
		}
	}

	public void GotoStageSelect()
	{
		button_se_1.Play();
		if(!CheckGameClear("stage_select")){
			Application.LoadLevel("stage_select");
		}
	}

	/// <summary>
	/// ステージ20クリアの時、最初１回目だけエンディングシーンに飛ばす
	/// </summary>
	/// <returns><c>true</c>, ロードが入ったとき, <c>false</c> ロードが入ってないとき.</returns>
	public bool CheckGameClear(string NextScene){
		if(Application.loadedLevelName.Contains("20"))
		{
			if(clear){
				// IsGameClear limits the detour to the first clear. The switcher is activated and
				// given NextScene before Ending loads, so it can carry that scene forward.
				if(!db.IsGameClear())
				{
					db.GameClear();
					//エンディングスイッチャーは次のシーンに受け渡す為消える。
					//staticを使うと、リザルトシーン、セレクトシーンでの初期化を忘れる可能性がある為
					if(endingSwticher != null){
						endingSwticher.SetActive(true);
						//setNextSceneはEndingSwitcherに設置。SetActiveは遅く、すぐに反応できないのでこの順番
						endingSwticher.SendMessage("SetNextScene", NextScene);
					}
					Application.LoadLevel("Ending");

					return true;
				}
			}
		}
		return false;
	}
}
