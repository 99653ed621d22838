/*
 * Results screen shown after game over. It takes the run's distance and points from Game, scores
 * them as their sum, and updates the saved best distance, best score and last score. It reports
 * the bests to NoGameCenter when that exists. A coroutine then reveals distance, points and score
 * one at a time with sounds and effects. The Stats panel labels follow change events for high
 * score, high distance, deaths and high speed. The play button fires FinishedResults and the reset
 * button asks Stats to reset.
 */
using UnityEngine;
using System.Collections;

public class MenusResults : MonoBehaviour {

	/// <summary>
	/// Seconds between each step of the results reveal; at the default, the three steps take 1.5
	/// seconds.
	/// </summary>
	public float mDelay = 0.5f;

	/// <summary>
	/// Set when this run beat the stored high score; at the end of UpdateResults it selects the
	/// headline and the sound.
	/// </summary>
	private bool mIsHighScore;
	private int mDistance;
	private int mPoints;
	private int mScore;

	private tk2dTextMesh mHighScoreLabel;
	private tk2dTextMesh mDistanceText;
	private tk2dTextMesh mPointsText;
	private tk2dTextMesh mScoreText;
	private tk2dTextMesh mDeathsText;
	private tk2dTextMesh mHighDistanceText;
	private tk2dTextMesh mHighScoreText;
	private tk2dTextMesh mSpeedText;

	void Awake() {
		mHighScoreText = transform.FindChild("Stats/Score/Text").GetComponent<tk2dTextMesh>();
		mHighDistanceText = transform.FindChild("Stats/Distance/Text").GetComponent<tk2dTextMesh>();
		mDeathsText = transform.FindChild("Stats/Deaths/Text").GetComponent<tk2dTextMesh>();
		mSpeedText = transform.FindChild("Stats/Speed/Text").GetComponent<tk2dTextMesh>();

		mHighScoreLabel = transform.FindChild("Score/HighScoreLabel").GetComponent<tk2dTextMesh>();
		mDistanceText = transform.FindChild("Score/DistanceText").GetComponent<tk2dTextMesh>();
		mPointsText = transform.FindChild("Score/PointsText").GetComponent<tk2dTextMesh>();
		mScoreText = transform.FindChild("Score/ScoreText").GetComponent<tk2dTextMesh>();

		// Placeholder values until UpdateResults fills in the run's numbers. Each tk2dTextMesh
		// needs Commit after a text change to redraw.
		mHighScoreLabel.text = "=";
		mDistanceText.text = "0";
		mPointsText.text = "0";
		mScoreText.text = "0";
		mHighScoreLabel.Commit();
		mDistanceText.Commit();
		mPointsText.Commit();
		mScoreText.Commit();

		transform.FindChild("PlayButton").GetComponent<NoButton>().
			HandleButtonTriggered += OnPlayButton;
		transform.FindChild("Reset").GetComponent<NoButton>().
			HandleButtonTriggered += OnResetButton;
		transform.parent.GetComponent<Menus>().HandleShowResults += OnShowResults;
	}

	void Start() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		NoStatInt stat = null;
		stats.RequestIntStat("HighScore", ref stat);
		// One local reference is reused for every stat, so each handler binds to the stat object
		// fetched just before it.
		stat.HandleStatChanged += OnHighScoreStatChanged;
		OnHighScoreStatChanged(stat.value);
		stats.RequestIntStat("HighDistance", ref stat);
		stat.HandleStatChanged += OnHighDistanceStatChanged;
		OnHighDistanceStatChanged(stat.value);
		stats.RequestIntStat("Deaths", ref stat);
		stat.HandleStatChanged += OnDeathsStatChanged;
		stats.RequestIntStat("HighSpeed", ref stat);
		stat.HandleStatChanged += OnSpeedStatChanged;
		OnSpeedStatChanged(stat.value);

		// Each best-value label starts from the stored value. Deactivated only after the stat
		// handlers are subscribed, so the best-value labels still update while hidden.
		gameObject.SetActive(false);
	}

	private void OnDeathsStatChanged (int inInt) {
		mDeathsText.text = NoUtil.GetComaSeperatedValue(inInt.ToString());
		mDeathsText.Commit();
	}

	private void OnHighDistanceStatChanged (int inInt) {
		mHighDistanceText.text = NoUtil.GetComaSeperatedValue(inInt.ToString());
		mHighDistanceText.Commit();
	}

	private void OnHighScoreStatChanged (int inInt) {
		mHighScoreText.text = NoUtil.GetComaSeperatedValue(inInt.ToString());
		mHighScoreText.Commit();
	}

	private void OnPlayButton() {
		transform.parent.GetComponent<Menus>().FireFinishedResults();
	}

	private void OnResetButton() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		stats.FireReset();
	}

	private void OnShowResults () {
		NoStatInt stat = null;
		Stats stats = null;
		// Activated first because Start hid the object, and the StartCoroutine call at the end
		// only runs on an active object.
		gameObject.SetActive(true);

		Game.sInstance.RequestDistance(ref mDistance);
		Game.sInstance.RequestPoints(ref mPoints);
		// Score is distance plus points; for example, 1200 distance and 300 points gives 1500.
		mScore = mDistance + mPoints;

		Game.sInstance.RequestStats(ref stats);

		stats.RequestIntStat("HighDistance", ref stat);
		if (mDistance > stat.value) {
			stat.SetStat(mDistance, true);
		}

		if (NoGameCenter.sInstance != null) {
			string distId = "zombiev.highdistance";
			if (Application.platform == RuntimePlatform.Android) {
				distId = "GOOGLE_PLAY_LEADERBOARD_HIGH_DISTANCE";
			}

			// Reports the stored best distance, which already includes this run if it was higher,
			// not the run's own distance.
			NoGameCenter.sInstance.ReportScore(stat.value, distId);
		}

		stats.RequestIntStat("HighScore", ref stat);
		if (mScore > stat.value) {
			mIsHighScore = true;
			stat.SetStat(mScore, true);
		}

		if (NoGameCenter.sInstance != null) {
			string scoreId = "zombiev.highscore";
			if (Application.platform == RuntimePlatform.Android) {
				scoreId = "GOOGLE_PLAY_LEADERBOARD_HIGH_SCORE";
			}

			NoGameCenter.sInstance.ReportScore(stat.value, scoreId);
		}

		stats.RequestIntStat("LastScore", ref stat);
		// LastScore is always overwritten here; MenusOfferings reads it to grant power-ups and
		// then resets it to 0.
		stat.SetStat(mScore, true);

		StartCoroutine(UpdateResults());
	}

	private void OnSpeedStatChanged (int inInt) {
		mSpeedText.text = NoUtil.GetComaSeperatedValue(inInt.ToString());
		mSpeedText.Commit();
	}

	private IEnumerator UpdateResults() {
		if (NoChartboost.sInstance != null) {
			NoChartboost.sInstance.ShowInterstitial();
		}

		yield return new WaitForSeconds(mDelay);
			mDistanceText.text = NoUtil.GetComaSeperatedValue(mDistance.ToString());
			mDistanceText.Commit();
			NoSoundManager.sInstance.Play("PowerUpA");

		yield return new WaitForSeconds(mDelay);
			mPointsText.text = NoUtil.GetComaSeperatedValue(mPoints.ToString());
			mPointsText.Commit();
			NoSoundManager.sInstance.Play("PowerUpA");

		yield return new WaitForSeconds(mDelay);
			mScoreText.text = NoUtil.GetComaSeperatedValue(mScore.ToString());
			mScoreText.Commit();
		// The final step adds a GUI camera shake, a particle burst from the LavaExplosion child
		// and a sound, then the high score headline if one was earned.
		Game.sInstance.FireGuiCameraShake();
		transform.FindChild("LavaExplosion").particleSystem.Play();
		NoSoundManager.sInstance.Play("BounceUp");

		if (mIsHighScore) {
			mHighScoreLabel.text = "new high score!!!";
			mHighScoreLabel.Commit();
			NoSoundManager.sInstance.Play("Multiplier");
		}
		else {
			NoSoundManager.sInstance.Play("HitFuel");
		}
	}
}
