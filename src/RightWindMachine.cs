/*
 * A wind machine switched by ToggleSwitch. While on, it plays its audio and pushes each collider
 * staying in its trigger along a rotated diagonal, with an impulse that weakens with distance and
 * a matching torque.
 */
using UnityEngine;

public class RightWindMachine : MonoBehaviour {

	public float weekForce = 0.5f;
	public float force = 10f;
	public float torque = 50f;
	bool sw;
	Vector3 forceDirection = new Vector3(0,0,0);
	public bool playerEnter;
	AudioSource audio;
	
	// Use this for initialization
	void Awake () {
		sw = false;

		Vector3 tmpVec = new Vector3(0,0,0);
		// The z rotation angle turns the direction; with no rotation it is (1,1).
		tmpVec.x = 1*Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad)-1*Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad);
		tmpVec.y = 1*Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad)+1*Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad);

		forceDirection = tmpVec;
		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
	}

	public void ToggleSwitch()
	{
		if(sw)
		{
			sw = false;
			playerEnter = false;
			audio.Stop();
		}
		else if(!sw)
		{
			sw = true;
			audio.Play();
		}
	}

	void OnTriggerStay2D(Collider2D col)
	{
		if(sw)
		{
			// The impulse is force times direction over distance, so with force 10 at distance 2
			// and no rotation it is (5,5). The torque opposes its x part.
			Vector3 drawForce = force*forceDirection/Vector3.Distance(transform.position,col.transform.position);
			col.gameObject.rigidbody2D.AddForce(drawForce,ForceMode2D.Impulse);
			col.gameObject.rigidbody2D.AddTorque(-1*drawForce.x*torque);
		}
	}
}
