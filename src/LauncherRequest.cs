/*
 * Answers the Game's launcher request by handing back the Launcher component on this same
 * GameObject.
 */
using UnityEngine;

public class LauncherRequest : MonoBehaviour {

	private Launcher mLauncher;

	void Awake() {
		mLauncher = GetComponent<Launcher>();

		Game game = transform.Find("/Game").GetComponent<Game>();
		game.HandleLauncherRequest += OnLauncherRequest;
	}

	private void OnLauncherRequest(ref Launcher inLauncher) {
		inLauncher = mLauncher;
	}
}
