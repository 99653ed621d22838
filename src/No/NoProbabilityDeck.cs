using UnityEngine;

/// <summary>
/// A deck of cards numbered from 0, each drawn at random in proportion to its weight.
/// </summary>
public class NoProbabilityDeck {

	private float[] mWeights;

	public NoProbabilityDeck (int inCount, float inWeight) {
		mWeights = new float[inCount];
		for (int i = 0; i < mWeights.Length; i++) {
			mWeights[i] = inWeight;
		}
	}

	/// <summary>
	/// Draws a card index. With inRemove the card leaves the deck, so drawing every card once empties
	/// it. An empty deck gives -1.
	/// </summary>
	public int GetCard (bool inRemove) {
		float total = 0f;
		for (int i = 0; i < mWeights.Length; i++) {
			total += mWeights[i];
		}

		if (total <= 0f) {
			return -1;
		}

		float pick = Random.Range(0f, total);
		int card = -1;
		for (int i = 0; i < mWeights.Length; i++) {
			if (mWeights[i] <= 0f) {
				continue;
			}

			// The last card left in the walk takes a pick that lands right on the total.
			card = i;
			if (pick < mWeights[i]) {
				break;
			}
			pick -= mWeights[i];
		}

		if (inRemove) {
			mWeights[card] = 0f;
		}

		return card;
	}
}
