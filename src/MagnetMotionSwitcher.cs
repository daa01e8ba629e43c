using UnityEngine;

/// <summary>
/// Drives only the up/down animator flags; each call clears the opposite flag so both are never
/// set.
/// </summary>
public class MagnetMotionSwitcher : MonoBehaviour {

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void DownAnimation()
	{
		animator.SetBool("gim_up_flag", false);
		animator.SetBool("gim_down_flag", true);
	}

	public void UpAnimation()
	{
		animator.SetBool("gim_down_flag", false);
		animator.SetBool("gim_up_flag", true);
	}
}
