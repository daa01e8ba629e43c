/*
 * Tutorial wind machine. Awake fixes a push direction from the z rotation and locks the child
 * Switcher. When the controller sends Tutorial, time is frozen and the switcher unlocked.
 * Switching on calls UICallback, which restores time and sends CloseTutorial with 4. While on,
 * each body staying in the trigger gets an impulse and a torque every physics step.
 */
using UnityEngine;

public class TutorialLeftWindMachine : MonoBehaviour {

    public GameObject tutorial_controller;

    private bool sw;
    public bool playerEnter;
	public float torque = 50;

    public float weekForce = 0.5f;

    // 風の方向
    private Vector3 forceDirection = new Vector3(0, 0, 0);
    public float force = 10;
    AudioSource audio;
    GameObject switcher;

	// Use this for initialization
	void Awake () {
        sw = false;
        Vector3 forceDirection = new Vector3(0, 0, 0);

        // The z rotation angle turns the direction; for zero rotation this gives (-1, 1).
        forceDirection.x = 1.0f * Mathf.Cos(this.transform.localEulerAngles.z * Mathf.Deg2Rad) - 1.0f * Mathf.Sin(this.transform.localEulerAngles.z * Mathf.Deg2Rad);
        forceDirection.x *= -1;
        forceDirection.y = 1.0f * Mathf.Sin(this.transform.localEulerAngles.z * Mathf.Deg2Rad) + 1.0f * Mathf.Cos(this.transform.localEulerAngles.z * Mathf.Deg2Rad);

        this.forceDirection = forceDirection;

        audio = GetComponent<AudioSource>();
        switcher = this.gameObject.transform.FindChild("Switcher").gameObject;
        switcher.SendMessage("TutorialLock");
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ToggleSwitch() {
        if (sw) {
            sw = false;
            // Switching off also clears playerEnter.
            playerEnter = false;
           audio.Stop();
        } else if (!sw){
            UICallback();
            sw = true;
            audio.Play();
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        if (sw) {
            // 方向ベクトルと距離から風の強さを求める
            Vector3 distance = this.transform.position - col.transform.position;
            // Strength falls with distance, not its square. For example, with force 10, zero
            // rotation and distance 5 the impulse is (-2, 2), and the torque is -1 × -2 × 50 =
            // 100.
            Vector3 force = this.force * forceDirection / (distance.magnitude);
            col.gameObject.rigidbody2D.AddForce(force, ForceMode2D.Impulse);
			col.gameObject.rigidbody2D.AddTorque(-1 * force.x * torque);
        }
    }

    // チュートリアル作ります
    public void Tutorial() {
      
        // deltaTime is read before timeScale is set to 0 and passed along with the unlock message.
        float deltaTime = Time.deltaTime;
        Time.timeScale = 0;

        Debug.Log(deltaTime);

        // スイッチのロック解除
        switcher.SendMessage("TutorialUnLock", deltaTime);
    }

    public void UICallback() {

        Time.timeScale = 1;
        tutorial_controller.SendMessage("CloseTutorial", 4);
    }
}
