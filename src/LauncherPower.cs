/*
 * From game start until the player's next input, moves launch power back and forth every frame and
 * publishes it through the Launcher; power requests return the value frozen at that input.
 */
using UnityEngine;
using System.Collections;

public class LauncherPower : MonoBehaviour {

	private bool mIsGameStart;
	private bool mIsActive;
	private float mPower;
	private float mT;
	private Launcher mLauncher;
	public float mRate = 1.0f;

	private bool mIsUp = true;

	private void Awake () {
		mLauncher = GetComponent<Launcher>();
		mLauncher.HandlePowerRequest += OnPowerRequest;
	}

	private void Start () {
		Player player = null;
		Game.sInstance.RequestPlayer (ref player);
		player.HandleInputDown += OnPlayerInput;
		Game.sInstance.HandleGameStart += OnGameStart;
	}

	private void OnGameStart () {
		mIsGameStart = true;
		StartCoroutine (UpdatePower());
	}

	private void OnPowerRequest (ref float inFloat) {
		inFloat = mPower;
	}

	private void OnPlayerInput () {
		// Clearing mIsActive ends the coroutine at its next step; only a later game start runs it
		// again.
		if (mIsActive == true) {
			mIsActive = false;
		}
	}

	private IEnumerator UpdatePower () {
		mIsActive = true;
		mIsUp = false;
		// mT starts at 1 and falls to 0, then rises again, bouncing between the two; with mRate 1,
		// each sweep takes about one second of scaled time.
		mT = 1;

		while (mIsActive) {
			if (mIsUp) {
				mT += mRate * Time.deltaTime;
				if (mT >= 1) {
					mT = 1;
					mIsUp = false;
				}
			} else {
				mT -= mRate * Time.deltaTime;
				if (mT <= 0) {
					mT = 0;
					mIsUp = true;
				}
			}

			mPower = Mathfx.Sinerp (1.0f, 0, mT);
			mLauncher.FirePowerChanged (mPower);
			yield return null;
		}
	}
}
