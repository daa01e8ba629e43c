/*
 * Slides a pair of shutter images with iTween. Close moves them to their closed x positions and
 * Open moves them back out, each over 0.5 s after a 0.1 s delay. Neither method takes a completion
 * callback, so callers cannot chain work onto the end of the animation.
 */
using UnityEngine;

public class TransitionUI : MonoBehaviour {

    public GameObject img_shutter_left;
    public GameObject img_shutter_right;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    // シャッターを閉じる
    public void Close() {
        iTween.MoveTo(img_shutter_left, iTween.Hash(
            "x", 0.13,
            "easeType", "easeOutExpo",
            "loopType", "none",
            "time", 0.5,
            "delay", 0.1
        ));
        iTween.MoveTo(
            img_shutter_right,
            iTween.Hash(
                "x", -0.33,
                "easeType", "easeOutExpo",
                "loopType", "none",
                "time", 0.5,
                "delay", 0.1
            )
        );
    }

    // シャッターを開
    public void Open() {
        // Opening eases with easeOutQuad, while Close uses easeOutExpo.
        iTween.MoveTo(img_shutter_left, iTween.Hash(
            "x", -2.14,
            "easeType", "easeOutQuad",
            "loopType", "none",
            "time", 0.5,
            "delay", 0.1
        ));
        iTween.MoveTo(
            img_shutter_right,
            iTween.Hash(
                "x", 1.95,
                "easeType", "easeOutQuad",
                "loopType", "none",
                "time", 0.5,
                "delay", 0.1
            )
        );
    }

   
}
