/*
 * Tutorial magnet. Start locks the child Switcher, and Tutorial freezes time and unlocks it.
 * Switching on calls UICallback, which restores time and sends CloseTutorial with 6. While on,
 * bodies in the trigger are told SetMagnetics true and pulled with an inverse-square force; while
 * off, they are told false.
 */
using UnityEngine;

public class TutorialTopDownMagnet : MonoBehaviour {

    public GameObject tutorial_controller;

    private bool sw;
    AudioSource[] audioComp;

    private const int STATE_ON = 1;
    private const int STATE_OFF = 0;
    private const int FORCE_CONST = 100;

    public float force = 10;
    public float fixDistance = 11;

    GameObject switcher;

	// Use this for initialization
	void Start () {
        sw = false;
        audioComp = GetComponents<AudioSource>();
        switcher = this.gameObject.transform.FindChild("Switcher").gameObject;
        switcher.SendMessage("TutorialLock");
	}
	
	// Update is called once per frame
	void Update () {
	}

    // スイッチタップ
        public void ToggleSwitch() {
        if (sw) {
            sw = false;
            audioComp[1].Play();
        } else if (!sw) {
            // Runs on every switch-on, not only the first.
            UICallback();
            sw = true;
            audioComp[0].Play();
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (sw) {
            col.SendMessage("SetMagnetics", true);
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        if (sw) {
            col.SendMessage("SetMagnetics", true);
            float distance = Vector3.Distance(this.transform.position, col.transform.position);
            
            // Beyond fixDistance the pull uses 3.5 × force, and within it 0.1 × force. With force
            // 10 and fixDistance 11, the pull is 35/144 ≈ 0.24 at distance 12 and 1/100 = 0.01 at
            // distance 10. A distance of exactly 11 counts as within.
            if (distance > fixDistance) {
                Vector3 forceDirection = (this.transform.position - col.transform.position).normalized;
                Vector3 attract = force * 3.5f * forceDirection / (distance * distance);
                col.gameObject.rigidbody2D.AddForce(attract);
            } else {
                Vector3 forceDirection = (this.transform.position - col.transform.position).normalized;
                Vector3 attract = force * 0.1f * forceDirection / (distance * distance);
                col.gameObject.rigidbody2D.AddForce(attract);
            }
        } else if (!sw) {
            col.SendMessage("SetMagnetics", false);
        }
    }

    public void Tutorial() {
        float deltaTime = Time.deltaTime;
        Time.timeScale = 0;

        // スイッチタップ許可
        switcher.SendMessage("TutorialUnLock", deltaTime);
    }

    public void UICallback() {
        Time.timeScale = 1;
        tutorial_controller.SendMessage("CloseTutorial", 6);
        
    }
}
