// Stand-in for NGUI's UISprite: a widget that shows the atlas sprite it names.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
}
