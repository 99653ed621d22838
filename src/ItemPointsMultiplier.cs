/*
 * Fires the Game's multiplier hit once per activation; later Enter events are ignored until
 * FireActivate clears mIsHit.
 */
using UnityEngine;

public class ItemPointsMultiplier : MonoBehaviour {

	private bool mIsHit;

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleEnter += OnHit;
		item.HandleActivate += OnActivate;
	}

	private void OnActivate () {
		mIsHit = false;
	}

	private void OnHit () {
		if (mIsHit) {
			return;
		}

		mIsHit = true;
		Game.sInstance.FireMultiplierHit();
	}
}
