/*
 * Highlights tutorial targets by tinting the shared default material darker and giving the targets
 * a separate material, then restores both. Each OpenTutorialNN picks its targets and, for some
 * steps, hides the retry and pause buttons and places a finger icon over a marker. The matching
 * CloseTutorialNN undoes this using the renderers that Open stored, so each Close has to follow
 * its own Open. Update nudges the finger icon back and forth while it is shown.
 */
using UnityEngine;

public class TutorialUI : MonoBehaviour
{
    public UISprite finger_icon;
    public GameObject button_retry;
    public GameObject button_pause;
    /// <summary>
    /// Its color is changed at runtime, so every renderer sharing this material dims or brightens
    /// together, not only the tutorial targets.
    /// </summary>
    public Material copied_default;
    public Material custom_material;

    /// <summary>
    /// Set by an Open method and read by the matching Close; a Close called before any Open finds
    /// these unset.
    /// </summary>
    private SpriteRenderer tutorial_target_1;
    private SpriteRenderer tutorial_target_2;
    private GameObject[] tutorial_messages;
    /// <summary>
    /// Filled by OpenTutorial06 and walked again by CloseTutorial06, so the same objects get the
    /// default material back.
    /// </summary>
    private GameObject[] tutorial_targets;
    
    private string current_layer_1;
    private string current_layer_2;
	
	/// <summary>
	/// Frame counter for the finger animation, held at 0 while the icon is hidden.
	/// </summary>
	private int count;

    // Use this for initialization
    private void Start () 
    {
        copied_default.color = new Color(1.0f, 1.0f, 1.0f);

        // Each object tagged TutorialMessage is turned 0.5 degrees around Y, once at start.
        tutorial_messages = GameObject.FindGameObjectsWithTag("TutorialMessage") ;
        foreach(var tutorial_message in tutorial_messages)
        {
            tutorial_message.transform.Rotate(0,0.5f,0);
        }
        finger_icon.active = false;
    }
    
    // Update is called once per frame
    private void Update()
    {
        if (finger_icon.active == true)
        {
            count++;

            
            // Cycle: on frame 30 the icon moves right by 0.05, and once count passes 60 (frame 61)
            // it moves back left and count resets, so it shifts out and back every 61 frames.
            if (count > 60)
            {
                finger_icon.transform.Translate(Vector3.left * 0.05f);
                count=0;
            }
            if (count == 30)
            {
                finger_icon.transform.Translate(Vector3.right * 0.05f);
            }
        }
        else
        {
            count = 0;
        }
    }
    
    //以下、チュートリアル用
    //以下、point01
    public void OpenTutorial01()
    {
        // Tinting the default material to (0.55, 0.50, 0.45) darkens everything using it, while
        // Player and hime, switched to custom_material, keep their look.
        copied_default.color = new Color(0.55f, 0.50f, 0.45f);
        
        tutorial_target_1 = GameObject.Find("Player").GetComponent<SpriteRenderer>();
        tutorial_target_1.material = custom_material;

        tutorial_target_2 = GameObject.Find("hime").GetComponent<SpriteRenderer>();
        tutorial_target_2.material = custom_material;
    }
    
    public void CloseTutorial01()
    {
        print("u");
        // White is restored first so the targets show un-tinted once they get the default material
        // back.
        copied_default.color = new Color(1.0f, 1.0f, 1.0f);
        
        tutorial_target_1.material = copied_default;
        tutorial_target_2.material = copied_default;
    }

    //以下、point02
    public void OpenTutorial02()
    {
        button_retry.SetActive(false);
        button_pause.SetActive(false);

        copied_default.color = new Color(0.55f, 0.50f, 0.45f);
        
        // FindWithTag yields a single tagged object, so only one target is highlighted here,
        // unlike OpenTutorial06.
        tutorial_target_1 = GameObject.FindWithTag("TutorialObject").GetComponent<SpriteRenderer>();
        tutorial_target_1.material = custom_material;

        finger_icon.active = true;
        // The marker position is divided by 6.4 / Screen.width * Screen.height; on 1280x720 that
        // factor is 3.6, so a marker at x = 7.2 puts the icon at x = 2, before it is moved down 9
        // units.
        finger_icon.transform.position = GameObject.Find("TutorialMarker").transform.position / (6.4f / Screen.width * Screen.height);
        finger_icon.transform.Translate(Vector3.down * 9);
    }
    
    public void CloseTutorial02()
    {
        button_retry.SetActive(true);
        button_pause.SetActive(true);

        copied_default.color = new Color(1.0f, 1.0f, 1.0f);

        tutorial_target_1.material = copied_default;
        
        finger_icon.active = false;
    }

    //以下、point04
    public void OpenTutorial04()
    {
        button_retry.SetActive(false);
        button_pause.SetActive(false);

        copied_default.color = new Color(0.55f, 0.50f, 0.45f);
        
        tutorial_target_1 = GameObject.FindWithTag("TutorialObject").GetComponent<SpriteRenderer>();
        tutorial_target_1.material = custom_material;

        finger_icon.active = true;
        finger_icon.transform.position = GameObject.Find("TutorialMarker").transform.position / (6.4f / Screen.width * Screen.height);
        finger_icon.transform.Translate(Vector3.down * 9);
    }
    
    public void CloseTutorial04()
    {
        button_retry.SetActive(true);
        button_pause.SetActive(true);

        copied_default.color = new Color(1.0f, 1.0f, 1.0f);
        
        tutorial_target_1.material = copied_default;
        
        finger_icon.active = false;
    }

    //以下、point06
    public void OpenTutorial06()
    {
        button_retry.SetActive(false);
        button_pause.SetActive(false);

        copied_default.color = new Color(0.55f, 0.50f, 0.45f);

        // Every TutorialObject-tagged object is highlighted, and each one needs a SpriteRenderer.
        tutorial_targets = GameObject.FindGameObjectsWithTag("TutorialObject") ;
        foreach(var tutorial_target in tutorial_targets)
        {
            tutorial_target.GetComponent<SpriteRenderer>().material = custom_material;
        }

        finger_icon.active = true;
        finger_icon.transform.position = GameObject.Find("TutorialMarker").transform.position / (6.4f / Screen.width * Screen.height);
        finger_icon.transform.Translate(Vector3.down * 9);
    }
    
    public void CloseTutorial06()
    {
        button_retry.SetActive(true);
        button_pause.SetActive(true);

        copied_default.color = new Color(1.0f, 1.0f, 1.0f);

        foreach(var tutorial_target in tutorial_targets)
        {
            tutorial_target.GetComponent<SpriteRenderer>().material = copied_default;
        }
        
        finger_icon.active = false;
    }

    //以下、point11
    public void OpenTutorial11()
    {
        copied_default.color = new Color(0.55f, 0.50f, 0.45f);
        
        tutorial_target_1 = GameObject.FindWithTag("TutorialObject").GetComponent<SpriteRenderer>();
        tutorial_target_1.material = custom_material;
    }
    
    public void CloseTutorial11()
    {
        copied_default.color = new Color(1.0f, 1.0f, 1.0f);
        
        tutorial_target_1.material = copied_default;
    }

}
