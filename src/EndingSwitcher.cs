using UnityEngine;

/// <summary>
/// Carries the scene to go to after the ending through the load into Ending.
/// </summary>
public class EndingSwitcher : MonoBehaviour {

	private string nextScene;

	public void SetNextScene (string scene) {
		nextScene = scene;
		DontDestroyOnLoad (gameObject);
	}

	// エンディングの最後のアニメーションイベントから呼ばれる
	public void EndingFinished () {
		Destroy (gameObject);
		Application.LoadLevel (nextScene);
	}
}
