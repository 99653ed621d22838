/*
 * Decides the order of menu screens. It listens to the Finished events from Menus and to the
 * game-over event, then picks the next screen or starts the game. Saved bool stats remember
 * whether the tutorial was already shown and whether to skip straight to offerings.
 */
using UnityEngine;
using System.Collections;

public class MenusDisplay : MonoBehaviour {

	private Menus mMenus;

	void Awake() {
		mMenus = GetComponent<Menus>();
		mMenus.HandleFinishedLoading += OnFinishedLoading;
		mMenus.HandleFinishedMain += OnFinishedMain;
		mMenus.HandleFinishedResults += OnFinishedResults;
		mMenus.HandleFinishedTutorial += StartGame;
		mMenus.HandleFinishedOfferings += StartGame;
	}

	void Start() {
		Game.sInstance.HandleGameOver += OnGameOver;
	}

	private void OnFinishedResults() {
		NoStatBool autoPlayStat = null;
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		stats.RequestBoolStat("IsAutoPlay", ref autoPlayStat);
		// Setting IsAutoPlay before reloading makes the next OnFinishedLoading skip the main menu
		// and go straight to offerings.
		autoPlayStat.SetStat(true, true);
		Application.LoadLevel("Loading");
	}

	private void OnFinishedMain() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		NoStatBool stat = null;
		stats.RequestBoolStat("IsTutorialShown", ref stat);
		mMenus.FireHideSounds();
		// Only the first finish of the main menu shows the tutorial. The flag is saved before the
		// tutorial is shown, so later runs start the game directly.
		if (stat.value) {
			Game.sInstance.FireGameStart();
		}
		else {
			stat.SetStat(true, true);
			mMenus.FireShowTutorial();
		}
	}

	private void OnFinishedLoading() {
		NoStatBool autoPlayStat = null;
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		stats.RequestBoolStat("IsAutoPlay", ref autoPlayStat);
		mMenus.FireShowSounds();

		if (autoPlayStat.value) {
			mMenus.FireShowOfferings();
		}
		else {
			mMenus.FireShowMain();
		}
	}

	private void OnGameOver() {
		StartCoroutine(ShowResults());
	}

	private IEnumerator ShowResults() {
		yield return null;
		mMenus.FireShowResults();
		mMenus.FireShowSounds();
	}

	private void StartGame() {
		mMenus.FireHideSounds();
		Game.sInstance.FireGameStart();
	}
}
