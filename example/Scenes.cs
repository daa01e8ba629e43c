// The scenes that the start plays, built in code as the engine would load them from scene files:
// the boot scene, the title and the stage select. The tests build theirs with the same helpers.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static T New<T> (string name) where T : Component {
		return new GameObject (name).AddComponent<T> ();
	}

	// Gives every public object field still empty an object of its own, named after the field,
	// as the scene's inspector would
	public static T Fill<T> (T behaviour) where T : MonoBehaviour {
		foreach (FieldInfo field in typeof(T).GetFields ()) {
			if (field.GetValue (behaviour) != null) {
				continue;
			}
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue (behaviour, new GameObject (field.Name));
			} else if (field.FieldType == typeof(AudioSource)) {
				field.SetValue (behaviour, behaviour.gameObject.AddComponent<AudioSource> ());
			} else if (field.FieldType == typeof(Material)) {
				field.SetValue (behaviour, new Material ());
			} else if (typeof(Component).IsAssignableFrom (field.FieldType)) {
				field.SetValue (behaviour, new GameObject (field.Name).AddComponent (field.FieldType));
			}
		}
		return behaviour;
	}

	public static void Boot () {
		New<UserIdManager> ("UserIdManager");
		MessageManager messages = New<MessageManager> ("MessageManager");
		messages.errorMessage = "An error occurred.";
		messages.timeOutMessage = "The user check timed out.";
		New<ProductManager> ("ProductManager")._StrProductName = "sample";
		New<UserCheck> ("UserCheck");
		New<LoadSettings> ("LoadSettings");
		MusicSingleton music = Fill (New<MusicSingleton> ("MusicSingleton"));
		music.bgm_01.clip = new AudioClip { name = "bgm_title" };
		music.bgm_02.clip = new AudioClip { name = "bgm_stage" };
	}

	public static TitleUI Title () {
		New<OmotenashiManager> ("OmotenashiManager");
		New<GameServiceManager> ("GameServiceManager");
		New<OtoiawaseManager> ("OtoiawaseManager");
		TitleUI title = Fill (New<TitleUI> ("TitleUI"));
		// The sign-in button is hidden until the title shows it
		title.button_signin.AddComponent<UIButton> ();
		title.button_signin.SetActive (false);
		title.userIdLabel.AddComponent<UILabel> ().text = "ID: ";
		title.versionLabel.AddComponent<UILabel> ().text = "Ver. ";
		Plate (title.exit_plate, title.ExitTweenDelegate, title.ExitNoTweenDelegate);
		Plate (title.option_plate, null, title.OptionExitTweenDelegate);
		Plate (title.otoiawase_plate, null, title.OtoiawaseExitTweenDelegate);
		return title;
	}

	// A plate's two tweens: [0] brings it in, [1] takes it out
	static void Plate (GameObject plate, Action opened, Action closed) {
		Vector3 outside = new Vector3 (0, -8, 0);
		TweenPosition open = plate.AddComponent<TweenPosition> ();
		open.from = outside;
		open.onFinished = opened;
		TweenPosition close = plate.AddComponent<TweenPosition> ();
		close.to = outside;
		close.onFinished = closed;
		plate.transform.position = outside;
	}

	public static StageUI StageSelect () {
		StageUI stageUI = Fill (New<StageUI> ("StageUI"));
		GameObject prefab = stageUI.prefab_button_stage;
		prefab.AddComponent<UIButton> ();
		prefab.AddComponent<ButtonStage> ();
		New<UISprite> ("neji_num").transform.parent = prefab.transform;
		return stageUI;
	}
}
