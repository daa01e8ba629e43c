// Stand-in for NGUI's UIButton: whether it takes presses, and its sprites for each state.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
