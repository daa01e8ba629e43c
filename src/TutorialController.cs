/*
 * Shows a stage's tutorial overlay. Awake caches the finger icon, the TutorialMessage objects and
 * PauseUI. Start hides the overlay and either opens it at once (stage_1, stage_11) or remembers
 * that stage's tutorial object for a trigger to open later. The first trigger entry sends Tutorial
 * to that object and opens the overlay, and the gadget later sends CloseTutorial with its stage
 * number. Opening darkens copied_default and moves the highlighted sprites to custom_material, so
 * they stand out from everything still sharing copied_default.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

    private string current_scene;
    private GameObject finger_icon;
    private GameObject[] tutorial_messages;
    private GameObject[] tutorial_targets;
    private GameObject tutorialObj;
    private GameObject pauseUI;
    
    private SpriteRenderer tutorial_target_1;
    private SpriteRenderer tutorial_target_2;

    public Material copied_default;
    public Material custom_material;

    private int count;


    void Awake() {
        current_scene = Application.loadedLevelName;

        // シーンのタグに対してチェック
        finger_icon = GameObject.Find("FingerIcon");
        tutorial_messages = GameObject.FindGameObjectsWithTag("TutorialMessage");
        pauseUI = GameObject.Find("PauseUI");
    }

	// Use this for initialization
	void Start () {
        if (finger_icon != null) {
            finger_icon.active = false;
        }
        foreach (GameObject v in tutorial_messages) {
            v.active = false;
        }

        // copied_default is shared by every renderer that uses it, so this sets the undimmed color
        // for all of them at once.
        copied_default.color = new Color(1.0f, 1.0f, 1.0f);

        // Stages 1 and 11 open immediately, and 2, 4 and 6 wait for OnTriggerEnter2D. Any other
        // scene only gets the hidden overlay.
        switch (current_scene) {
            case "stage_1":
                OpenTutorial(1);
                break;
            case "stage_2":
                tutorialObj = GameObject.Find("TutorialSpring");
                break;
            case "stage_4":
                tutorialObj = GameObject.Find("TutorialWindMachine");
                break;
            case "stage_6":
                tutorialObj = GameObject.Find("TutorialMagnet");
                break;
            case "stage_11":
                OpenTutorial(11);
                break;
        }
}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D col) {
        // Only the first entry opens the tutorial; once closed it stays closed.
        if (count > 0) {
            return;
        }
        count++;
        if(tutorialObj != null) {
            // The gadget's Tutorial freezes time and unlocks its switcher.
            tutorialObj.SendMessage("Tutorial");
        }

        switch(current_scene) {
            case "stage_2":
                OpenTutorial(2);
                break;
            case "stage_4":
                OpenTutorial(4);
                break;
            case "stage_6":
                OpenTutorial(6);
                break;
        }
    }


    // チュートリアルを開く
    public void OpenTutorial(int stg) {

        // ポーズUIをロック
        pauseUI.SendMessage("TutorialLock");

        // Dims every renderer still on copied_default. The targets below are moved off it, so the
        // dim skips them.
        copied_default.color = new Color(0.55f, 0.50f, 0.45f);

        if (finger_icon != null) {
            finger_icon.active = true;
        }

        foreach (GameObject v in tutorial_messages) {
            v.active = true;
        }

        if(stg == 1) {
            // Stage 1 highlights the objects named Player and hime. CloseTutorial(1) relies on
            // these two fields being set here first.
            tutorial_target_1 = GameObject.Find("Player").GetComponent<SpriteRenderer>();
            tutorial_target_1.material = custom_material;
            tutorial_target_2 = GameObject.Find("hime").GetComponent<SpriteRenderer>();
            tutorial_target_2.material = custom_material;
        }
        else if (stg == 2 || stg == 4 || stg == 6 || stg == 11) {
            tutorial_targets = GameObject.FindGameObjectsWithTag("TutorialObject");
            foreach (GameObject v in tutorial_targets) {
                v.GetComponent<SpriteRenderer>().material = custom_material;
            }
        }
     }

    public void CloseTutorial(int stg) {
        copied_default.color = new Color(1.0f, 1.0f, 1.0f);

        if (finger_icon != null) {
            finger_icon.active = false;
        }
        foreach (GameObject v in tutorial_messages) {
            v.active = false;
        }

        if (stg == 1) {
            tutorial_target_1.material = copied_default;
            tutorial_target_2.material = copied_default;
        }
        else if (stg == 2 || stg == 4 || stg == 6 || stg == 11) {
            // Targets are found again by tag and set to copied_default, not back to whatever
            // material they had before opening.
            tutorial_targets = GameObject.FindGameObjectsWithTag("TutorialObject");
            foreach (GameObject v in tutorial_targets) {
                v.GetComponent<SpriteRenderer>().material = copied_default;
            }
        }
    }
}
