/*
 * Drives the rolling player body. It stays kinematic until CallBackTransform releases it, and
 * FixedUpdate then adds torque from horizontal velocity while magnetics is off. Trigger contacts
 * collect bolts, damp spin on plates and start the goal sequence. Entering the Goal freezes
 * physics, and Update slides the body toward the nearer GoalComp while it keeps spinning at the
 * captured angular velocity. Touching a GoalComp snaps the rotation to the goal's and picks the
 * goal animation. SetGround, SetMagnetics, Death and DestroyRigid are private, so other objects
 * reach them through SendMessage.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public float torque = 50f;
	private float fixRotate;
	private bool goalFlag;
	private bool alreadyGoal;

	public bool startingRight;
	public bool startingLeft;

	bool ground;
	bool magnetics;
	bool death;

	GameObject resultUI;
	GameObject goal;
	GameObject boltController;
	Rigidbody2D body;
	GameObject[] goalComp;
	GameObject[] switchers;
	AudioSource[] audioComp;

	Vector3 goalDirection;

	Animator animator;

	const int ATTACK_CUTTER = 0;
	const int GET_BOLT = 1;

	void Awake()
	{
		// The -180 turn about y is undone in CallBackTransform, which also shifts x by 0.22 for a
		// player that starts on the right.
		if(startingRight){
			transform.Rotate(0,-180,0);
		}
	}

	void Start () {
		resultUI = GameObject.Find("ResultUI");
		boltController = GameObject.Find("BoltController");
		audioComp = GetComponents<AudioSource>();
		animator = GetComponent<Animator>();
		// Physics stays off until CallBackTransform runs, so the body neither falls nor rolls
		// before then.
		rigidbody2D.isKinematic = true;
		goal = GameObject.Find("Goal");
		goalComp = GameObject.FindGameObjectsWithTag("GoalComp");
		switchers = GameObject.FindGameObjectsWithTag("Switcher");
	}

	public void CallBackTransform()
	{
		rigidbody2D.isKinematic = false;
		if(startingRight){
			transform.Rotate(0,180,0);
			transform.position = new Vector3(transform.position.x+0.22f,transform.position.y,transform.position.z);
		}
	}

	void Initialize()
	{
	}

	// Update is called once per frame
	void Update () {
		if(goalFlag && !alreadyGoal)
		{
			// fixRotate is the angular velocity captured on entering the Goal trigger.
			// goalDirection is the whole offset to the nearer GoalComp, so the body covers that
			// offset per second.
			transform.Rotate(new Vector3(0,0,fixRotate));
			transform.position += Time.deltaTime*goalDirection;
		}

		if(goalFlag && alreadyGoal)
		{
			Vector3 forceDir = (goal.transform.position - transform.position);
			transform.localRotation = goal.transform.rotation;
			goal.SendMessage("GoalAnimation");
			if(forceDir.x > 0)
			{
				animator.SetBool("right_goal_flag",true);
			}
			else
			{
				animator.SetBool("goal_flag",true);
			}
			alreadyGoal = false;
			goalFlag = false;

		}
	}

	void FixedUpdate()
	{
		// When falling or at rest, torque opposes x velocity, with a second, doubled push below
		// 0.5. For example, x velocity 0.3 with torque 50 adds -15 and then -30. When rising,
		// torque follows x velocity.
		if(rigidbody2D.velocity.y <= 0 && !magnetics)
		{
			rigidbody2D.AddTorque(-1*rigidbody2D.velocity.x*torque);
			
			if(Mathf.Abs(rigidbody2D.velocity.x) < 0.5)
			{
				rigidbody2D.AddTorque(-1*rigidbody2D.velocity.x*torque*2);
			}
		}

		if(rigidbody2D.velocity.y > 0 && !magnetics)
		{
			rigidbody2D.AddTorque(rigidbody2D.velocity.x*torque);
		}
	}

	void Death()
	{
		if(!death)
		{
			audioComp[ATTACK_CUTTER].Play();
			goal.SendMessage("GameOverAnimation");
			animator.SetBool("death_flag",true);
			// The push of magnitude 250 acts against the current direction of motion, and the
			// death flag lets this block run only once.
			rigidbody2D.AddForce(rigidbody2D.velocity.normalized*(-250));
			resultUI.SendMessage("UpdateDeath");
			death = true;
		}
	}

	void DestroyRigid()
	{
		rigidbody2D.isKinematic = true;
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Bolt")
		{
			GetBolt(col.gameObject);
		}
		
		if(col.name == "SidePlate")
		{
			rigidbody2D.AddTorque(rigidbody2D.angularVelocity*-1);
		}

		if(col.name.IndexOf("plate") >= 0)
		{
			rigidbody2D.AddTorque(rigidbody2D.velocity.x*-1);
		}

		if(col.name == "Goal")
		{
			GetNeighborGoal();
			rigidbody2D.isKinematic = true;
			fixRotate = rigidbody2D.angularVelocity;
			goalFlag = true;
		}

		if(col.tag == "GoalComp" && goal)
		{
			alreadyGoal = true;
		}
	}
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			AllGimmickStop();
		}
	}
	
	private void AllGimmickStop()
	{
		foreach(GameObject switcher in switchers)
		{
			switcher.SendMessage("ForcedOff");
		}
	}

	void GetNeighborGoal()
	{
		// Only the first two objects tagged GoalComp are compared.
		float distance1 = Vector3.Distance(goalComp[0].transform.position, transform.position);
		float distance2 = Vector3.Distance(goalComp[1].transform.position, transform.position);

		if(distance1 < distance2)
		{
			goalDirection = (goalComp[0].transform.position - transform.position);
		}
		else
		{
			goalDirection = (goalComp[1].transform.position - transform.position);
		}
	}

	void SetMagnetics(bool m)
	{
		magnetics = m;
	}
	
	void GetBolt(GameObject bolt)
	{
		boltController.SendMessage("CallBackFromPlayer",bolt.GetInstanceID());
		audioComp[GET_BOLT].Play();
		resultUI.SendMessage("GetBolt");
	}

	void SetGround(bool g)
	{
		ground = g;
	}
}
