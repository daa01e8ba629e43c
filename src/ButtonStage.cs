using UnityEngine;

/// <summary>
/// A stage-select button; its child sprite shows the bolts got on that stage.
/// </summary>
public class ButtonStage : MonoBehaviour {

	public void NejiNum (int bolt) {
		UISprite neji = transform.FindChild ("neji_num").GetComponent<UISprite> ();
		neji.spriteName = "ui_stage_neji_" + bolt.ToString ();
	}
}
