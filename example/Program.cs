// The start: plays the engine's part through the stand-in. It boots the game, waits for the user
// check to reach the title, opens the stage select, comes back with Escape, and quits.
using System;
using System.IO;
using UnityEngine;

public static class Program {

	static TitleUI title;

	public static void Main () {
		EngineHost.PersistentDataPath = Path.Combine (AppContext.BaseDirectory, "SaveData");
		EngineHost.SceneBuilder = Load;
		EngineHost.Build ("boot", Scenes.Boot);
		for (int i = 0; i < 300 && title == null; i++) {
			EngineHost.Frame ();
		}
		EngineHost.Frame ();
		Console.WriteLine (title.userIdLabel.GetComponent<UILabel> ().text);
		Console.WriteLine (title.versionLabel.GetComponent<UILabel> ().text);

		title.PressButtonStart ();
		EngineHost.Frame ();
		for (int i = 1; i <= 20; i++) {
			GameObject button = GameObject.Find (i.ToString ());
			Console.WriteLine ("stage " + button.name
				+ (button.GetComponent<UIButton> ().isEnabled ? " open" : " locked")
				+ ", bolts " + button.transform.FindChild ("neji_num").GetComponent<UISprite> ().spriteName);
		}

		EngineHost.SetKey (KeyCode.Escape, true);
		EngineHost.Frame ();
		EngineHost.SetKey (KeyCode.Escape, false);
		EngineHost.Frame ();

		title.PressButtonExit ();
		title.PressButtonExitYes ();
		Console.WriteLine (EngineHost.QuitAsked ? "The game quit." : "The game did not quit.");
	}

	static void Load (string scene) {
		Console.WriteLine ("Scene loaded: " + scene);
		switch (scene) {
		case "Splash1":
			// Splash1 is art alone and goes on to the title
			EngineHost.Build ("title", () => title = Scenes.Title ());
			Console.WriteLine ("Scene loaded: title");
			break;
		case "title":
			title = Scenes.Title ();
			break;
		case "stage_select":
			Scenes.StageSelect ();
			break;
		}
	}
}
