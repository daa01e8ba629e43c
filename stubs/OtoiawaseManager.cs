// Stand-in for the inquiry service: prints that the inquiry form was asked for and keeps it.
using UnityEngine;

public class OtoiawaseManager : MonoBehaviour {

	public bool opened;

	public void OpenOtoiawase () {
		opened = true;
		Debug.Log ("Otoiawase: inquiry form asked for");
	}
}
