using UnityEngine;

/// <summary>
/// Pushes bodies inside its trigger while switched on, with force falling off with distance.
/// </summary>
public class LeftWindMachine : MonoBehaviour {

	private bool sw;

	// Inpsectorで編集可能な変数
	/// <summary>
	/// 回転
	/// </summary>
	public float torque = 50.0f;
	/// <summary>
	/// 力の方向
	/// </summary>
	private Vector3 forceDirection = new Vector3(0f, 0f, 0f);

	public float weekForce = 0.5f;

	public bool playerEnter = false;
	/// <summary>
	/// 掛ける力 
	/// </summary>
	public float force = 10.0f;

	private AudioSource audio;

	// Use this for initialization
	void Awake () {
		sw = false;

		Vector3 tmpVec	= new Vector3(0f, 0f, 0f);
		// The z rotation angle turns the direction; with no rotation it is (-1, 1).
		tmpVec.x		= 1.0f * Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad) - 1.0f * Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad);
		tmpVec.x		*= -1.0f;
		tmpVec.y		= 1.0f * Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad) + 1.0f * Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad);
		forceDirection = tmpVec;

		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// SWの切り替えを行う
	/// </summary>
	public void ToggleSwitch ()
	{
		// Turning off also clears playerEnter and stops the loop sound.
		if (sw) { // onの時offに
			sw = false;
			playerEnter= false;
			audio.Stop();
		} else if (!sw) {
			sw = true;
			audio.Play();
		}
	}

	void OnTriggerStay2D (Collider2D col)
	{
		// スイッチが入っている時だけ動く
		if (sw) {
			// Force scales with 1/distance, so at 2 units away force 10 gives an impulse magnitude
			// of 5 per axis component.
			Vector3 col_force = force * forceDirection/Vector3.Distance(transform.position, col.transform.position);
			col.gameObject.rigidbody2D.AddForce (col_force, ForceMode2D.Impulse);
			// Spin is tied to the horizontal push so the body rolls with the wind.
			col.gameObject.rigidbody2D.AddTorque (-col_force.x * torque);
		}
	}
}
