using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine keeps one scene in static state
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts on an empty scene with its own save folder; loaded scenes are recorded
public abstract class GameTest : IDisposable {

	protected readonly List<string> loads = new List<string> ();
	readonly StringWriter console = new StringWriter ();
	readonly TextWriter stdout = Console.Out;
	/// <summary>
	/// Read once, when the class loads, so each constructor can put the path back after Reset.
	/// </summary>
	static readonly string streamingAssets = EngineHost.StreamingAssetsPath;

	protected GameTest () {
		EngineHost.Reset ();
		// A new GUID folder for each test keeps one test's save data out of the next. The "N"
		// format gives 32 hex digits with no dashes.
		EngineHost.PersistentDataPath = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		EngineHost.StreamingAssetsPath = streamingAssets;
		// Every level the game asks to load is added to loads by name; no scene is built.
		EngineHost.SceneBuilder = loads.Add;
		Console.SetOut (console);
	}

	public void Dispose () {
		Console.SetOut (stdout);
		EngineHost.Reset ();
	}

	protected string Printed {
		get { return console.ToString (); }
	}

	protected static T Find<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// The parent is set through Transform.parent, which keeps the world position. The tag defaults
	/// to "Untagged".
	/// </summary>
	protected static T New<T> (string name, GameObject parent = null, string tag = "Untagged") where T : Component {
		T component = Scenes.New<T> (name);
		component.transform.parent = parent == null ? null : parent.transform;
		component.tag = tag;
		return component;
	}

	// Builds a scene and runs its first frame
	protected static void Scene (string level, Action build) {
		// The first frame runs right after the build, so whatever the new objects do in that frame
		// is visible to the caller.
		EngineHost.Build (level, build);
		EngineHost.Frame ();
	}

	/// <summary>
	/// The key is held for exactly one frame and then released, so later frames do not see Escape
	/// still down.
	/// </summary>
	protected static void Escape () {
		EngineHost.SetKey (KeyCode.Escape, true);
		EngineHost.Frame ();
		EngineHost.SetKey (KeyCode.Escape, false);
	}

	protected static TitleUI Title (string userId = "1") {
		TitleUI title = null;
		EngineHost.Build ("title", () => {
			New<UserIdManager> ("UserIdManager");
			title = Scenes.Title ();
		});
		// The id is set after the build but before the first frame, so the title's first frame
		// already sees it.
		UserIdManager.instance._StrUserId = userId;
		EngineHost.Frame ();
		return title;
	}

	// A stage's UI: pause and result (with an atlas of comments 100, 150, 200, 250 wide), the
	// services, the transition shutters and the hidden ending switcher
	protected static void Stage (string level, Action build = null) {
		Scene (level, () => {
			New<UserIdManager> ("UserIdManager");
			New<GameServiceManager> ("GameServiceManager");
			new GameObject ("DarkSheet");
			Scenes.Fill (New<PauseUI> ("PauseUI"));
			ResultUI result = New<ResultUI> ("ResultUI");
			result.endingSwticher = New<EndingSwitcher> ("EndingSwitcher").gameObject;
			result.endingSwticher.SetActive (false);
			Scenes.Fill (result);
			for (int i = 0; i <= 3; i++) {
				result.ui_atlas.spriteList.Add (new UISpriteData { name = "ui_comment_" + i, width = 100 + 50 * i, height = 40 });
			}
			Scenes.Fill (New<TransitionUI> ("TransitionUI"));
			if (build != null) {
				build ();
			}
		});
	}

	// The robot, the goal with its two parts, and the bolt controller
	protected static Player Robot () {
		Player player = New<Player> ("Player", null, "Player");
		player.gameObject.AddComponent<Rigidbody2D> ();
		player.gameObject.AddComponent<Collider2D> ();
		player.gameObject.AddComponent<Animator> ();
		player.gameObject.AddComponent<AudioSource> ();
		// The robot gets two audio sources; ResultTests expects the first one, at index 0, to play
		// on death.
		player.gameObject.AddComponent<AudioSource> ();
		GoalTriger goal = New<GoalTriger> ("Goal");
		goal.gameObject.AddComponent<Animator> ();
		goal.gameObject.AddComponent<AudioSource> ();
		// The goal sits at x 5 with its parts one unit to either side, at 4 and 6.
		goal.transform.position = new Vector3 (5, 0, 0);
		New<Collider2D> ("GoalComp1", null, "GoalComp").transform.position = new Vector3 (4, 0, 0);
		New<Collider2D> ("GoalComp2", null, "GoalComp").transform.position = new Vector3 (6, 0, 0);
		New<BoltController> ("BoltController");
		return player;
	}

	// A wind machine with its switch (a 1 x 1 collider at the machine's place)
	protected static WindMachineSwitcher WindMachine<T> (Vector3 position) where T : Component {
		T machine = New<T> ("WindMachine");
		machine.gameObject.AddComponent<AudioSource> ();
		WindMachineSwitcher switcher = New<WindMachineSwitcher> ("Switcher", machine.gameObject, "Switcher");
		switcher.gameObject.AddComponent<Collider2D> ();
		New<Animator> ("kaze_1", switcher.gameObject);
		New<Animator> ("gim_fan", switcher.gameObject);
		// The machine is moved last. The switcher was attached as a child with a local position of
		// 0, and a child's position is its parent's plus its local position, so the switcher's
		// collider ends up at the machine's place.
		machine.transform.position = position;
		return switcher;
	}

	/// <summary>
	/// A plain 1 x 1 collider with a rigid body at the given position.
	/// </summary>
	protected static Collider2D Body (Vector3 position) {
		Collider2D body = New<Collider2D> ("Body");
		body.gameObject.AddComponent<Rigidbody2D> ();
		body.transform.position = position;
		return body;
	}
}
