// Stand-in for the SNS sharing plug-in: prints each post and keeps the last one.
using UnityEngine;

public static class SNSConnecterManager {

	public static string lastText;
	public static string lastImagePath;

	public static void TwitterPost (string text) {
		TwitterPostWithImage (text, null);
	}

	public static void TwitterPostWithImage (string text, string imagePath) {
		lastText = text;
		lastImagePath = imagePath;
		Debug.Log ("SNS post: " + text + (imagePath == null ? string.Empty : " [" + imagePath + "]"));
	}
}
