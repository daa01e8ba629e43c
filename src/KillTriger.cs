using UnityEngine;

public class KillTriger : MonoBehaviour {

	private GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Kills the player on any trigger entry, whatever the collider.
	/// </summary>
	void OnTriggerEnter2D () {
		player.SendMessage ("Death");
	}
}
