/*
 * Drives the goal character's animations and handles their end events. GoalAnimation and
 * GameOverAnimation set Animator flags. The animation callbacks then either play a sound and
 * message the ResultUI and PauseUI objects found by name, or reload the current scene.
 */
using UnityEngine;

public class GoalTriger : MonoBehaviour {

	private AudioSource[] audioComp;
	private GameObject player;
	private Animator animator;

	// Use this for initialization
	void Start () {
		audioComp = GetComponents<AudioSource> ();
		player = GameObject.Find("Player");
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	// ゴールアニメーション終了時のコールバック
	void AnimationCallBack()
	{
		SoundPlay (0);
		GameObject obj = GameObject.Find ("ResultUI");
		// PauseUI.Goal moves the game into the result state and broadcasts it to the switches.
		obj.SendMessage ("Result");
		GameObject objB = GameObject.Find ("PauseUI");
		objB.SendMessage ("Goal");
	}

    // 失敗アニメーション終了時のコールバック
	void Sad()
	{
	}

	public void CallBackGameOver()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	// 音の再生
	void SoundPlay (int n)
	{
		audioComp[n].Play ();
	}

	public void GoalAnimation()
	{
		// goal処理中にshutterが働き、animatorのstopWatchが止まる問題を回避するためここで処理
		// プレイヤーとゴリラの位置を比べ、X座標値が小さければ、ゴリラを左右反転させる
		if ((player.transform.position - transform.position).x < 0) {
			transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, 1.0f);
		}
		animator.SetBool ("goal", true);
	}

	public void GameOverAnimation()
	{
		animator.SetBool ("game_over", true);
	}

	// シャッター急速に閉まるやつ
	public void CloseShutter()
	{
		GameObject obj;
		obj = GameObject.Find ("TransitionUI");
		obj.SendMessage ("Close");
	}
}
