/*
 * Draws an immediate-mode GUI with a button that pauses or resumes play by switching
 * Time.timeScale between 0 and 1, and a restart button that zeroes the player's velocity and
 * reloads the "game_test" scene.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {

	private Vector3 defaultPosition;
	GameObject player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		defaultPosition = player.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
		// Any scale other than exactly 1 counts as paused, so the button offers Start.
		if (Time.timeScale == 1) {
			if (GUI.Button(new Rect(10f, 10f, 200f, 60f), "Pause")) {
				Time.timeScale = 0;
			}
		}
		else {
			if (GUI.Button(new Rect(10f, 10f, 200f, 60f), "Start")) {
				Time.timeScale = 1;
			}
		}

		if (GUI.Button(new Rect(10f, 90f, 200f, 60f), "ReStart")) {
			player.rigidbody2D.velocity = new Vector3(0, 0, 0);
			Application.LoadLevel("game_test");
			Time.timeScale = 1;
		}
	}
}
