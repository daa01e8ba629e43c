// Stand-in for NGUI's UILabel: a widget that shows its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}
