/*
 * Lets a locator spawn by chance: each request passes with the probability picked by
 * mProbabilityIndex, clamped to 0..2, so indices 0 and 1 give about a 50% chance and index 2
 * passes on nearly every draw.
 */
using UnityEngine;

public class ItemLocatorProbabilityActivation : MonoBehaviour {

	public int mProbabilityIndex = 0;
	private static readonly float[] kProbabilities = { 0.5f, 0.5f, 1.0f };

	private void Awake () {
		mProbabilityIndex = Mathf.Clamp (mProbabilityIndex, 0, kProbabilities.Length - 1);

		ItemLocator locator = GetComponent<ItemLocator>();
		locator.HandleIsActivationAllowedRequest += OnIsActivationAllowedRequest;
	}

	private void OnIsActivationAllowedRequest (ref bool inBool) {
		if (Random.Range (0.0f, 1.0f) < kProbabilities[mProbabilityIndex]) {
			inBool = true;
		} else {
			inBool = false;
		}
	}
}
