/*
 * Answers fuel requests from a fixed table indexed by mFuelIndex, which Awake clamps to 0..7, so
 * an index of 9 gives 100.
 */
using UnityEngine;

public class ItemFuel : MonoBehaviour {

	public int mFuelIndex;
	private static readonly float[] kFuelAmounts = { 2.5f, 5.0f, 10.0f, 15.0f, 20.0f, 50.0f, 75.0f, 100.0f };

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleFuelRequest += OnFuelRequest;
		mFuelIndex = Mathf.Clamp (mFuelIndex, 0, kFuelAmounts.Length - 1);
	}

	private void OnFuelRequest (ref float inFloat) {
		inFloat = kFuelAmounts[mFuelIndex];
	}
}
