// Stand-in for NGUI's TweenPosition: moves its object from one local position to another, here
// at once, then calls what the scene wired to onFinished.
using UnityEngine;

public class TweenPosition : MonoBehaviour {

	public Vector3 from;
	public Vector3 to;
	public System.Action onFinished;

	public void ResetToBeginning () {
		transform.localPosition = from;
	}

	public void Play () {
		transform.localPosition = to;
		if (onFinished != null) {
			onFinished ();
		}
	}
}
