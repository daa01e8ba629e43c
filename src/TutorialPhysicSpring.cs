/*
 * Tutorial spring. Start derives a launch direction from the z rotation and locks the child
 * SpringSwitcher. Tapping alternates the animator's up and down flags, and the up branch also
 * calls UICallback to restore time and send CloseTutorial with 2. CallBackAnimation arms sw, and
 * the next OnTriggerStay2D pushes one body with springForce along that direction, then disarms.
 */
using UnityEngine;

public class TutorialPhysicSpring : MonoBehaviour {

    public GameObject tutorial_controller;

    private const int STATE_ON = 0;
    private const int STATE_OFF = 1;

    private Vector3 springDirection;
    private bool sw;

    private Animator spring_animator;
    private bool spring_up_flag;
    public float springForce = 350.0f;

    AudioSource[] audioComp;

    GameObject switcher;

    private bool tutorial;
    private GameObject uiTutorial;

	// Use this for initialization
	void Start () {
        
        Vector3 springDirection = new Vector3(0, 0, 0);

        // The z rotation angle turns the direction; zero rotation gives (0, 1).
        springDirection.x = -1.0f * Mathf.Sin(this.transform.localEulerAngles.z * Mathf.Deg2Rad);
        springDirection.y = 1.0f * Mathf.Cos(this.transform.localEulerAngles.z * Mathf.Deg2Rad);

        this.springDirection = springDirection;

        spring_animator = this.GetComponent<Animator>();

        audioComp = this.GetComponents<AudioSource>();

        switcher = this.gameObject.transform.FindChild("SpringSwitcher").gameObject;
        switcher.SendMessage("TutorialLock");
     }
	
	// Update is called once per frame
	void Update () {
	}

    // スイッチタップ
    private void ToggleSwitch() {
        // Only the up branch calls UICallback, and it does so on every lift, not just the first.
        if (!spring_up_flag) {
            UICallback();
            spring_animator.SetBool("spring_down_flag", false);
            spring_animator.SetBool("spring_up_flag", true);
            spring_up_flag = true;
            audioComp[0].Play();
        } else if (spring_up_flag) {
            spring_animator.SetBool("spring_up_flag", false);
            spring_animator.SetBool("spring_down_flag", true);
            spring_up_flag = false;
            audioComp[1].Play();
        }
    }

    // アニメーションが終わったらハネる
    private void CallBackAnimation() {
        sw = true;
    }

    // バネの上にあるコライダにハネる処理
    void OnTriggerStay2D(Collider2D col) {
        // Because sw clears after the first push, only one of several overlapping bodies is
        // launched per arming.
        if (sw) {
            // With the default springForce this is (0, 350) at zero rotation and (-350, 0) at 90
            // degrees.
            Vector3 force =  springForce * springDirection;

            // バネで跳ねる
            col.gameObject.rigidbody2D.AddForce( force );

            // 1フレームだけ処理したい
            sw = false;
        }
    }


    public void Tutorial() {
        // tutorial is never set true here; the controller sends this on the first entry only.
        if(!tutorial) {
            float deltaTime = Time.deltaTime;
            Time.timeScale = 0;
            Debug.Log(deltaTime);

            // スイッチタップ許可
            switcher.SendMessage("TutorialUnLock", deltaTime);
        }
    }

    public void UICallback() {
        Time.timeScale = 1;
        tutorial_controller.SendMessage("CloseTutorial", 2);
    }

    public void CallBackAnimation2() {
            sw = false;
    }

    public void CallBackAnimation3() {
        // Clears only the animator parameter. If the spring_up_flag field was true it stays true,
        // so the next tap still takes the down branch.
        spring_animator.SetBool("spring_up_flag", false);
    }
}
