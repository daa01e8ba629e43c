// Stand-in for the ad and pop-up service: shows nothing, keeps whether an ad is up and prints
// each call.
using UnityEngine;

public class OmotenashiManager : MonoBehaviour {

	public bool adShown;

	public void ShowPopUp () {
		Debug.Log ("Omotenashi: pop-up");
	}

	public void ShowAd () {
		adShown = true;
		Debug.Log ("Omotenashi: ad shown");
	}

	public void HideAd () {
		adShown = false;
		Debug.Log ("Omotenashi: ad hidden");
	}
}
