using UnityEngine;

public class MotionPlate : MonoBehaviour {

	public bool upDown, rightLeft;
	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		// With neither flag set, the plate defaults to vertical; when both are set, vertical wins.
		if(!upDown && !rightLeft){
			upDown = true;
		}
		if(upDown){
			animator.SetBool("vertical_flag", upDown);
		}else if(rightLeft){
			animator.SetBool("horizontal_flag", rightLeft);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}
}
