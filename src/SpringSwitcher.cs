/*
 * Forwards ToggleSwitch to its parent on tap, while the pause state is play and no result state
 * has arrived. In tutorial mode a tap works only once currentTime passes 0.8 or on stage_11.
 * currentTime grows each frame by the time given to TutorialUnLock.
 */
using UnityEngine;

public class SpringSwitcher : MonoBehaviour{

	PauseUI.State state;
	
	bool tutorial;
	bool tutorialLock;
	const float tutorialTime = 0.8f;
	float currentTime;
	float fixedTime;
	bool enable = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(!tutorialLock && tutorial){
			
			// fixedTime is added each frame, not scaled by elapsed time, so a value of 0.3 unlocks
			// taps on the third frame.
			currentTime += fixedTime;
		}
	}

	public void ForcedOff(){
	}

	 public void ChangeState(PauseUI.State s)
      {
          state = s;
		  // Once the result state is reached, enable stays false for the rest of this object's
		  // life.
		  if(s == PauseUI.State.result)
		  	enable = false;
      }

	  
	  public void OnTapDown()
	  {
		if(state == PauseUI.State.play  && enable)
		{
			if(!tutorial){
				gameObject.transform.parent.SendMessage("ToggleSwitch");
			}
			else if(tutorial && currentTime > tutorialTime)
			{
				gameObject.transform.parent.SendMessage("ToggleSwitch");
			}
			else if(Application.loadedLevelName == "stage_11")
			{
				gameObject.transform.parent.SendMessage("ToggleSwitch");
			}
		}
	  }

	  public void OnTapUp()
	  {
		 
	  }
	  public void TutorialLock()
	  {
		  Debug.Log("locked");
	  	  tutorial = true;
		  tutorialLock = true;
	  }

	  public void TutorialUnLock(float time)
	  {
	  	tutorialLock = false;
		fixedTime = time;
		Debug.Log(time);
	  }

	  public bool isOn()
	  {
		return false;
	  }
	  
}
