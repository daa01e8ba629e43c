using UnityEngine;

/// <summary>
/// Keeps one instance of T across scene loads; a later copy destroys itself.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour {

	public static T instance { get; private set; }

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad (gameObject);
		AwakeRun ();
	}

	// 最初のインスタンスのAwakeで呼ばれる
	protected virtual void AwakeRun () {
	}
}
