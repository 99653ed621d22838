/*
 * Gives each locator a distinct score threshold, drawn at random from a table shared by all
 * instances, and allows activation only once the "LastScore" stat has reached it.
 */
using UnityEngine;

public class ItemLocatorPowerUpActivation : MonoBehaviour {

	private static readonly int[] kScores = { 250, 1000, 2500, 5000, 7000, 9000, 15000, 20000, 25000 };
	private static bool[] sIsScoreUsed = new bool[kScores.Length];
	private int mScore = -1;

	private void Awake () {
		int index = 0;
		// If every index drawn in the nine tries is already taken, mScore stays -1 and the gate
		// always answers false.
		NoProbabilityDeck probabilityDeck = new NoProbabilityDeck (sIsScoreUsed.Length, 1.0f);

		// Assign an unused score
		for (int i = 0; i < sIsScoreUsed.Length; i++) {
			index = probabilityDeck.GetCard (true);

			if (sIsScoreUsed [index] == false) {
				sIsScoreUsed [index] = true;
				mScore = kScores [index];
				break;
			}
		}

		GetComponent<ItemLocator>().HandleIsActivationAllowedRequest += OnIsActivationAllowedRequest;
	}

	private void OnDisable () {
		// Disabling any one locator clears the shared used flags for all of them.
		for (int i = 0; i < sIsScoreUsed.Length; i++) {
			sIsScoreUsed[i] = false;
		}
	}

	private void OnIsActivationAllowedRequest (ref bool inBool) {
		if (mScore == -1) {
			inBool = false;
			return;
		}

		NoStatInt lastScore = null;
		Stats stats = null;
		Game.sInstance.RequestStats (ref stats);
		stats.RequestIntStat ("LastScore", ref lastScore);

		if (lastScore.value >= mScore) {
			inBool = true;
		} else {
			inBool = false;
		}
	}
}
