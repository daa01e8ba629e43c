/*
 * Plays the opening animation; after ShutterClose closes the shutter and starts a stopwatch,
 * Update loads stage_1 once more than 800 ms have passed.
 */
using UnityEngine;

public class Opening : MonoBehaviour {

 
       
    //animator
    private Animator animator;

    private System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
    // シャッターをやっつけるタイミングをなんとかすれば、約1秒前後があっている
    private const float waitTime = 0.8f;
    public GameObject shutter;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
		animator.SetBool ("start", true);
	}
	
	// Update is called once per frame
	void Update () {
		// The stopwatch measures real time, unaffected by Time.timeScale; before ShutterClose it
		// reads zero.
		if (sw.ElapsedMilliseconds > 800)
		{
			sw.Stop();
			Next();
		}
	}


	public void ShutterClose()
	{

		shutter.SendMessage("Close");
		sw.Start ();
	}

	public void Next()
	{
		animator.SetBool("start", false);
		// ステージ1へ
		Application.LoadLevel ("stage_1");
	}
}
