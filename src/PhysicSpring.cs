using UnityEngine;

/// <summary>
/// Spring that gives one push to a body in its trigger after the raise animation ends.
/// </summary>
public class PhysicSpring : MonoBehaviour {

	/// <summary>
	/// 定数
	/// </summary>
	private const int STATE_ON = 0;
	private const int STATE_OFF = 1;

	/// <summary>
	/// スプリングの力
	/// </summary>
	public float springForce = 350.0f;

	/// <summary>
	/// スプリングの向き 
	/// </summary>
	private Vector3 springDirection;

	private bool sw;

	// Animator関連
	private Animator spring_animator;
	private bool spring_up_flag;

	private AudioSource[] audioComp;

	// Use this for initialization
	void Start () {

		// バネの方向を決める
		Vector3 tmpVec	= new Vector3(0f, 0f, 0f);
		// The z rotation angle turns the direction; with no rotation it is straight up (0, 1).
		tmpVec.x		= -1.0f * Mathf.Sin (transform.localEulerAngles.z * Mathf.Deg2Rad);
		tmpVec.y		= 1.0f * Mathf.Cos (transform.localEulerAngles.z * Mathf.Deg2Rad);
		
		springDirection = tmpVec;

		spring_animator = GetComponent<Animator>();

		audioComp = GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void ToggleSwitch ()
	{
		spring_animator.SetBool ("spring_up_flag", true);
		audioComp[0].Play();
	}


	//アニメーションバネあげ	
	public void CallBackAnimation(){
		sw = true;
		spring_animator.SetBool ("spring_up_flag", false);
	}

	// バネに上がる力を加えている
	void OnTriggerStay2D (Collider2D col)
	{
		if (sw)
		{
			Vector3 col_force = springForce * springDirection;
			col.gameObject.rigidbody2D.AddForce (col_force);
			// Disarming after one push makes each raise launch only once.
			sw = false;
		}
	}

	// アニメーションたまご停止	
	public void CallBackAnimation2(){
		sw = false;
	}

	// アニメーションバネさげ
	public void CallBackAnimation3(){
		spring_animator.SetBool("spring_up_flag", false);
	}
}
