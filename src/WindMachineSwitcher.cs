/*
 * Drives a hold-type switch: pressing it sends ToggleSwitch to the parent and plays the press
 * animation on the fan and wind children, and releasing it does the reverse. Taps only act while
 * enabled and in the play state. In tutorial mode they also wait until currentTime, advanced by
 * Update after TutorialUnLock, exceeds 0.8. Entering the result state disables input and forces
 * the switch off.
 */
using UnityEngine;

public class WindMachineSwitcher : MonoBehaviour {


    private const float tutorialTime = 0.8f;
    PauseUI.State state;

	GameObject fan;
	GameObject wind;

	Animator fanAnimator;
	Animator windAnimator;

	bool swState;	//switchのONOFFがここに入る

	//チュートリアル用の変数
	bool tutorial;
	bool tutorialLock;
	float currentTime;
	/// <summary>
	/// Added to currentTime each frame once unlocked; with 0.25 per frame, the fourth frame reaches
	/// 1.0 and passes the 0.8 gate.
	/// </summary>
	float fixedTime;

    //ゲームオーバー後にUI以外反応しないようにする用変数
    bool enable = true;

	// Use this for initialization
	void Start () {
		wind = transform.FindChild ("kaze_1").gameObject;
		fan = transform.FindChild ("gim_fan").gameObject;

		swState = false;

		fanAnimator = fan.GetComponent<Animator> ();
		windAnimator = wind.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		//チュートリアル用処理
		if(!tutorialLock && tutorial){
			// Time advances per frame rather than per second, since fixedTime is added without any
			// frame-time scaling.
			currentTime +=fixedTime;
		}
	}

    public void ChangeState(PauseUI.State s)
    {

        state = s;
        // The result state is one-way: enable is never set back to true, so the switch stays inert
        // afterwards.
        if (s == PauseUI.State.result)
        {
            enable = false;
            ForcedOff();
        }
    
    }


    public void ForcedOff()
    {
        // The toggle is only sent while the switch is on, so the parent is turned back exactly
        // once.
        if (swState == true)
        {
            gameObject.transform.parent.SendMessage("ToggleSwitch");
            MouseUpAnimation();
            swState = false;
        }
    }

	public void OnTapDown()
	{
        if (enable == true)
        {

            if (state == PauseUI.State.play)
            {
                // Outside tutorial mode a press acts whenever the switch is off; in tutorial mode
                // it also needs currentTime past 0.8, and earlier presses are ignored.
                if (swState == false && tutorial== false)
                {

                    gameObject.transform.parent.SendMessage("ToggleSwitch");
                    MouseDownAnimation();
                    swState = true;
                }
                else if (tutorial && currentTime > tutorialTime && !swState)
                {
                    gameObject.transform.parent.SendMessage("ToggleSwitch");
                    MouseDownAnimation();
                    swState = true;
                }
            }
        }
	}

	public void OnTapUp()
	{
        if (enable == true)
        {
            if (state == PauseUI.State.play)
            {
                if (swState == true && tutorial==false)
                {
                    gameObject.transform.parent.SendMessage("ToggleSwitch");
                    MouseUpAnimation();
                    swState = false;
                }
                else if (tutorial && currentTime > tutorialTime && swState)
                {
                    gameObject.transform.parent.SendMessage("ToggleSwitch");
                    MouseUpAnimation();
                    swState = false;
                }
            }
        }
	}

	private void MouseDownAnimation()
	{
		// Clearing the opposite flag first leaves only one of mouse_up and mouse_down true for the
		// Animator.
		fanAnimator.SetBool ("mouse_up", false);
		fanAnimator.SetBool ("mouse_down", true);

		windAnimator.SetBool ("mouse_up", false);
		windAnimator.SetBool ("mouse_down", true);
	}

	private void MouseUpAnimation()
	{
		fanAnimator.SetBool ("mouse_down", false);
		fanAnimator.SetBool ("mouse_up", true);

		windAnimator.SetBool ("mouse_down", false);
		windAnimator.SetBool ("mouse_up", true);
	}

	public void TutorialLock()
	{
		// tutorial is never cleared again; TutorialUnLock only lifts the lock, so the timed gate
		// stays in force.
		tutorial = true;
		tutorialLock = true;
	}

	public void TutorialUnLock(float time)
	{
		tutorialLock = false;
		fixedTime = time;
	}

	public bool isOn()
	{
		return swState;
	}

}
