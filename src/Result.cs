/*
 * Draws three fixed-position buttons with the immediate-mode GUI once DebugResult has set the end
 * flag. Retry and next both reload the current scene, and menu loads the title scene.
 */
using UnityEngine;
//リザルト画面用
public class Result : MonoBehaviour {

	private bool end;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DebugResult()
	{
		end = true;
	}
	void OnGUI()
	{
		 
		 if(end){
		    Rect rectRetry = new Rect(400, 400, 200, 80);
		    Rect rectNext = new Rect(680, 400, 200, 80);
		    Rect rectMenu = new Rect(540, 540, 200, 80);
		 
		    bool resultRetry = GUI.Button(rectRetry, "もう一度");
		    bool ResultNext = GUI.Button(rectNext, "次へ");
		    bool ResultMenu = GUI.Button(rectMenu, "メニュー");
		 
		    if (resultRetry){
				// Only this component is removed before the reload.
				Destroy(this);
		   		Application.LoadLevel(Application.loadedLevelName);
			}
			if(ResultNext){
				Application.LoadLevel(Application.loadedLevelName);
			}
	  		if (ResultMenu){
				Application.LoadLevel("title");
			}
		 }
	  }
}
