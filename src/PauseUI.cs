/*
 * Runs the stage's ready, play, pause and result flow. Each transition shows or hides the buttons
 * and the DarkSheet overlay and sets Time.timeScale, then broadcasts the new State to every object
 * tagged Switcher. Start freezes time until PressStart is called. Escape pauses during play and
 * returns to stage select from result. A tutorial flag stops Continue from resuming time, and it
 * is cleared once time runs at scale 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUI : MonoBehaviour {

	// ゲーム進行状態列挙
	public enum State
	{
		ready,
		play,
		pause,
		result
	}
	private State state;

	// 連続タップ防止のために必要				
	private bool tutorial;

	// ボタン
	public GameObject button_start;
	public GameObject got_neji_num;
	public GameObject button_retry;
	public GameObject button_pause;
	public GameObject button_continue;
	public GameObject button_goto_stage_select;
	public GameObject button_goto_title;
	private GameObject dark_sheet;
	private GameObject tutorial_controller;
	private GameObject[] gimmicks;
	private string current_scene;

	public AudioSource button_se_1;

	public Material copied_default;

	private static Dictionary<string, int> cn = new Dictionary<string, int>
	{
		
		{"stage_1",-1}
	};

	// Use this for initialization
	void Awake () {
		state = State.ready;
		current_scene = Application.loadedLevelName;

		dark_sheet = GameObject.Find("DarkSheet");
		tutorial_controller  = GameObject.Find("TutorialController"); 
		// Switchers are collected once in Awake, so objects tagged later never receive state
		// changes.
		gimmicks = GameObject.FindGameObjectsWithTag ("Switcher");
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 0;
		got_neji_num.SetActive(false);
		button_retry.SetActive(false);
		button_pause.SetActive(false);
		button_continue.SetActive (false);
		button_goto_stage_select.SetActive (false);
		button_goto_title.SetActive (false);
	
		// シーン毎に消し方を変更
		if ((current_scene == "stage_1") || (current_scene == "stage_11")) {
			dark_sheet.SetActive(false);
		}
		else{
			copied_default.color = new Color(1,1,1);
			dark_sheet.SetActive(true);
		}

		// Broadcasts ready, so switches ignore taps until PressStart moves the state to play.
		ChangeState ();
    }
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held; Pause acts only from play, and result
		// loads stage select.
		if (Input.GetKey (KeyCode.Escape)) {
			switch(state)
			{
			// 何もない
			case State.ready:
			break;
			case State.play:
				Pause ();
			break;		
			case State.pause:
			break;
			case State.result:
				GotoStageSelect();				
			break;
			}
		}

		//シーン読み込み時にチュートリアルロックの解除
		if (Time.timeScale == 1 && tutorial) {
			tutorial = false;
		}
	}
	
	public void PressStart() {
		// 状態設定
		state = State.play;
		button_se_1.Play ();
		Time.timeScale = 1;
		button_start.SetActive (false);
		got_neji_num.SetActive(true);
		button_retry.SetActive(true);
		button_pause.SetActive(true);
		dark_sheet.SetActive(false);
	
		// The tutorial controller is sent stage number 1 or 11; other scenes send nothing.
		if (tutorial_controller != null) { 
			switch(current_scene)
			{
				case "stage_1":
				tutorial_controller.SendMessage("CloseTutorial", 1);
				break;
					
				case "stage_11":
				tutorial_controller.SendMessage("CloseTutorial", 11);
				break;
			}
		}
		ChangeState ();
   }
	
	public void TutorialLock(){
		tutorial = true;
	}

	public void Pause() {
		if(state == State.play){
			state = State.pause;
			button_se_1.Play ();
			Time.timeScale = 0;
			button_retry.SetActive(false);
			button_pause.SetActive(false);
			button_continue.SetActive(true);
			button_goto_stage_select.SetActive(true);
			button_goto_title.SetActive(true);
			dark_sheet.SetActive(true);
		
			ChangeState ();
		}
   }
	
	public void Retry() {
		state = State.play;
		button_se_1.Play ();
		Application.LoadLevel (Application.loadedLevelName);

		ChangeState ();
	}
	
	public void Continue() {
		state = State.play;
		button_se_1.Play ();
		// チュートリアルスキーム中なら歯車が止まるのでポーズ解除しない
		if (!tutorial)
		{
			Time.timeScale = 1;
		}
		button_pause.SetActive(true);
		button_retry.SetActive(true);
		button_continue.SetActive(false);
		button_goto_stage_select.SetActive(false);
		button_goto_title.SetActive(false);
		dark_sheet.SetActive(false);

		ChangeState ();
		// Must follow ChangeState, because switches act on OnTapUp only after being told the state
		// is play; this releases any switch still held from before the pause.
		AllGimmickStop ();
    }
	
	public void GotoStageSelect() {
		button_se_1.Play ();
		Application.LoadLevel ("stage_select");		
    }

	public void GotoTitle() {
		button_se_1.Play ();
		Application.LoadLevel ("title");
	}
	
	public void Goal() {
		// From result, Escape leads to stage select, and the retry and pause buttons stay hidden.
		state = State.result;
		dark_sheet.SetActive(true);
		got_neji_num.SetActive(false);
		button_pause.SetActive(false);
		button_retry.SetActive(false);

		ChangeState ();
	}

	private void ChangeState ()
	{
		foreach (GameObject gim in gimmicks) {
			gim.SendMessage("ChangeState", state);
		}
	}

	private void AllGimmickStop()
	{
		foreach (GameObject gim in gimmicks) {
			gim.SendMessage("OnTapUp");
		}
	}
}
