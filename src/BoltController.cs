using UnityEngine;

/// <summary>
/// Takes the bolt that the player picked up out of the stage.
/// </summary>
public class BoltController : MonoBehaviour {

	// プレイヤーから取ったネジのインスタンスIDが来る
	void CallBackFromPlayer (int id) {
		foreach (GameObject bolt in GameObject.FindGameObjectsWithTag ("Bolt")) {
			if (bolt.GetInstanceID () == id) {
				Destroy (bolt);
			}
		}
	}
}
