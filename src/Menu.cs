using UnityEngine;

public class Menu : MonoBehaviour {

	GameObject gameServiceManager;
	private OmotenashiManager omote;

	// Use this for initialization
	void Start () {
		// Coming back from a paused stage would otherwise leave this menu frozen.
		if (Time.timeScale == 0) Time.timeScale = 1;

		omote = GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>();
		omote.ShowPopUp();

		omote.ShowAd();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
