/*
 * Turns a press-and-hold switch into on/off toggles for its parent object. OnTapDown and OnTapUp
 * flip swState, send ToggleSwitch to the parent, and play the lever and wave animations on the
 * sibling children "gim_magnet" and "wave". Taps count only while enabled and while the state is
 * PauseUI's play, which PauseUI pushes in through ChangeState. In tutorial mode a press waits
 * until an accumulated timer exceeds tutorialTime.
 */
using UnityEngine;

public class MagnetSwitcher : MonoBehaviour {

	private GameObject motionObj;
	private GameObject effectObj; 
	private GameObject parent;
	private Animator animator;
	private Animator effect;
	private PauseUI.State state;
	private bool swState = false;
	/// <summary>
	/// チュートリアル中かどうか
	/// </summary>
	private bool tutorial = false;
	private bool tutorialLock = false;
	private float currentTime = 0.0f;
	// 0.8秒以上だとスローで検出された
	private float fixedTime = 0.0f;
	private const float tutorialTime = 0.8f;
	private bool enable = true;
    
	// Use this for initialization
	void Start () {
		// Start needs a parent holding children named gim_magnet and wave; if either is missing,
		// reading .gameObject throws.
		parent = gameObject.transform.parent.gameObject;
		swState = false;
		// motionの設定
		motionObj = parent.transform.FindChild ("gim_magnet").gameObject;
		animator = motionObj.GetComponent<Animator> ();
		// effectの設定
		effectObj = parent.transform.FindChild ("wave").gameObject;
		effect = effectObj.GetComponent <Animator>();
	}

	void Update ()
	{
		if (!tutorialLock && tutorial)
		{
			// Adds fixedTime once per frame while tutorial is set and unlocked; TutorialLock sets
			// fixedTime to that frame's deltaTime, and TutorialUnLock sets it to the given value.
			currentTime += fixedTime;
		}
	}

	// 強制的にオフにする時に使う
	public void ForcedOff ()
	{
		// スイッチオンなら
		if (swState)
		{
			Toggle ();
			UpAnimation ();
			swState = false;
		}
	}

	public void ChangeState (PauseUI.State s)
	{
		if (s == PauseUI.State.result)
		{
			// Entering result disables taps on this object for good and releases the switch if it
			// is held.
			enable = false;
			ForcedOff();
		}
		state = s;
	}
    
	// スイッチのトグルをやる
	void Toggle ()
	{
		// プレイヤーに知らせる
		transform.parent.SendMessage ("ToggleSwitch");
		Debug.Log ("Toggle" + gameObject.transform.parent.name);
	}

	/// <summary>
	/// スイッチが押された時に呼んでやる
	/// </summary>
	public void OnTapDown ()
	{
		if (enable && state == PauseUI.State.play) {
			// switchがオフならオン処理
			if (!swState && !tutorial) {
				Toggle ();
				DownAnimation ();
				swState = true;
			}
			// チュートリアルスキームが始まった
			// かつ、チュートリアルスキームが始まってから指定時間たったとき
			else if (tutorial && currentTime > tutorialTime && !swState) {
				Toggle ();
				DownAnimation ();
				swState = true;
			}
		}
	}

	/// <summary>
	/// スイッチが離された時に呼んでやる
	/// </summary>
	public void OnTapUp ()
	{
		if (enable && state == PauseUI.State.play) {
			// A held switch is released at once, in tutorial mode or not.
			if (swState) {
				UpAnimation ();
				Toggle ();
				swState = false;
			}
			// チュートリアルスキームが始まった
			// かつ、チュートリアルスキームが始まってから指定時間たったとき
			else if (tutorial && currentTime > tutorialTime && swState) {
				UpAnimation ();
				Toggle ();
				swState = false;
			}
		}
	}

	/// <summary>
	/// スイッチ下降と共に、波を発生させる
	/// </summary>
	public void DownAnimation()
	{
		animator.SetBool ("gim_up_flag", false);
		animator.SetBool ("gim_down_flag",true);
		effect.SetBool ("wave_off", false);
		effect.SetBool ("wave_on", true);
	}

	/// <summary>
	/// スイッチ上昇と共に、波を消す
	/// </summary>
	public void UpAnimation()
	{
		animator.SetBool ("gim_down_flag", false);
		animator.SetBool ("gim_up_flag",true);
		effect.SetBool ("wave_on", false);
		effect.SetBool ("wave_off", true);
	}

	public void TutorialLock ()
	{
		Debug.Log ("locked");
		tutorial = true;
		tutorialLock = true;
		fixedTime = Time.deltaTime;
	}

	public void TutorialUnLock (float time)
	{
		tutorialLock = false;
		fixedTime = time;
	}

	/// <summary>
	/// Reports swState, the same flag the tap handlers flip.
	/// </summary>
	public bool isOn ()
	{
		if (swState)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
