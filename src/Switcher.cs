using UnityEngine;

public class Switcher : MonoBehaviour{

	PauseUI.State state;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	 public void ChangeState(PauseUI.State s)
      {
          state = s;
      }
	  
	  public void OnTapDown()
	  {
		// Taps are ignored unless the game is in the play state.
		if(state == PauseUI.State.play)
		{
			gameObject.transform.parent.SendMessage("ToggleSwitch");
			Debug.Log("Toggle" + gameObject.transform.parent.name);
		}
	  }

	  
}
