// Stand-in for the leaderboard service (nothing is sent anywhere): each score report writes one line.
using UnityEngine;

public class NoGameCenter : MonoBehaviour {

	public static NoGameCenter sInstance;

	void Awake () {
		sInstance = this;
	}

	public void ReportScore (int inScore, string inLeaderboardId) {
		System.Console.WriteLine("leaderboard: " + inLeaderboardId + " <- " + inScore);
	}
}
