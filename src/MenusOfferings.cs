/*
 * Grants free power-ups on the offerings screen based on the last run's score, then reports that
 * it is finished. Fire, water and wind are each capped at 3. LastScore is reset to 0 afterwards,
 * so the same run grants nothing twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenusOfferings : MonoBehaviour {

	/// <summary>
	/// Each threshold that the last score strictly exceeds grants one power-up, as long as the pool
	/// still has entries.
	/// </summary>
	static readonly int[] kFreeOfferingScores = {
		250, 1000, 5000, 10000, 15000, 25000, 35000, 45000, 60000
	};

	private NoStatInt mFireCountStat;
	private NoStatInt mWindCountStat;
	private NoStatInt mWaterCountStat;

	void Awake() {
		transform.parent.GetComponent<Menus>().HandleShowOfferings += OnShowOfferings;
	}

	void Start() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		stats.RequestIntStat("PowerUpCountFire", ref mFireCountStat);
		stats.RequestIntStat("PowerUpCountWater", ref mWaterCountStat);
		stats.RequestIntStat("PowerUpCountWind", ref mWindCountStat);
	}

	private void FreeOfferings() {
		Stats stats = null;
		Game.sInstance.RequestStats(ref stats);
		NoStatInt lastScoreStat = null;
		stats.RequestIntStat("LastScore", ref lastScoreStat);
		// The pool holds one entry per missing power-up, so with fire 1, water 3 and wind 0 it is
		// [0,0,2,2,2]. Draws therefore favour the types the player has fewest of.
		int freeFireLeft = 3 - mFireCountStat.value;
		int freeWaterLeft = 3 - mWaterCountStat.value;
		int freeWindLeft = 3 - mWindCountStat.value;

		List<int> pool = new List<int>();
		for (int i = 0; i < freeFireLeft; i++) {
			pool.Add(0);
		}
		for (int i = 0; i < freeWaterLeft; i++) {
			pool.Add(1);
		}
		for (int i = 0; i < freeWindLeft; i++) {
			pool.Add(2);
		}

		for (int i = 0; i < kFreeOfferingScores.Length; i++) {
			// Example: a last score of 5000 exceeds only 250 and 1000, so at most two power-ups
			// are drawn.
			if (lastScoreStat.value > kFreeOfferingScores[i] && pool.Count > 0) {
				int j = Random.Range(0, pool.Count);
				int type = pool[j];
				pool.RemoveAt(j);

				switch (type) {
				case 0:
					SetPowerUpCount(mFireCountStat);
					break;
				case 1:
					SetPowerUpCount(mWaterCountStat);
					break;
				case 2:
					SetPowerUpCount(mWindCountStat);
					break;
				}
			}
		}

		lastScoreStat.SetStat(0, true);
	}

	private void OnShowOfferings () {
		FreeOfferings();
		transform.parent.GetComponent<Menus>().FireFinishedOfferings();
	}

	private void SetPowerUpCount (NoStatInt inCountStat) {
		if (inCountStat.value == 3) {
			return;
		}
		inCountStat.SetStat(inCountStat.value + 1);
	}
}
