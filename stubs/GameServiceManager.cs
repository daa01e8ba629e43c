// Stand-in for the sign-in, achievements and leaderboards service. Signing in always succeeds;
// what the game reports is kept, and the service's views only print it.
using System.Collections.Generic;
using UnityEngine;

public class GameServiceManager : MonoBehaviour {

	public List<AchievmentEnum> completed = new List<AchievmentEnum> ();
	public Dictionary<LeaderBoardEnum, long> scores = new Dictionary<LeaderBoardEnum, long> ();

	public bool is_signed_in { get; private set; }

	public void LogOn (System.Action onSuccess, System.Action onFailure) {
		is_signed_in = true;
		Debug.Log ("GameService: signed in");
		if (onSuccess != null) {
			onSuccess ();
		}
	}

	public void Complete (AchievmentEnum achievement) {
		completed.Add (achievement);
		Debug.Log ("GameService: achievement " + achievement);
	}

	public void SendScore (LeaderBoardEnum board, long score) {
		scores[board] = score;
		Debug.Log ("GameService: score " + board + " " + score);
	}

	public void ShowAchievements () {
		Debug.Log ("GameService: achievements " + string.Join (", ", completed));
	}

	public void ShowLeaderBoards () {
		Debug.Log ("GameService: leaderboards " + string.Join (", ", scores));
	}
}
