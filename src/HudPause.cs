/*
 * Shows a pause button only between game start and game over; each press toggles pause by
 * switching time scale, pausing or resuming the "Music" sound, and firing the Hud's pause start or
 * end event.
 */
using UnityEngine;

public class HudPause : MonoBehaviour {

	private bool mIsPaused;
	private GameObject mButton;
	private Hud mHud;
	
	private void Awake () {
		// The Hud is found by the absolute path "/Hud", so a root object with that name and a Hud
		// component must exist when Awake runs.
		mHud = transform.Find ("/Hud").GetComponent<Hud>();
		mButton = transform.FindChild ("Button").gameObject;
		mButton.GetComponent<NoButton>().HandleButtonTriggered += OnButton;
		mButton.SetActive (false);
	}
	
	private void Start () {
		Game.sInstance.HandleGameStart += OnGameStart;
		Game.sInstance.HandleGameOver += OnGameOver;
	}
	
	private void OnGameStart () {
		mButton.SetActive (true);
	}
	
	private void OnGameOver () {
		mButton.SetActive (false);
	}
	
	private void OnButton () {
		if (mIsPaused) {
			Time.timeScale = 1.0f;
			mIsPaused = false;
			NoSoundManager.sInstance.Play ("Music");
			mHud.FirePauseEnd ();
		} else {
			// Time scale drops to 0.0001 instead of 0, so scaled time nearly stops but deltaTime
			// stays above zero.
			Time.timeScale = 0.0001f;
			mIsPaused = true;
			NoSoundManager.sInstance.Pause ("Music");
			mHud.FirePauseStart ();
		}
	}
}
