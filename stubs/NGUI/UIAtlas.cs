// Stand-in for NGUI's UIAtlas and UISpriteData: the sprites of an atlas with their sizes.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData {
	public string name;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour {

	public List<UISpriteData> spriteList = new List<UISpriteData> ();

	// null when the atlas has no sprite of that name
	public UISpriteData GetSprite (string name) {
		return spriteList.Find (sprite => sprite.name == name);
	}
}
