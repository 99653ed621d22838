using UnityEngine;

/// <summary>
/// A span of floats, editable in the inspector.
/// </summary>
[System.Serializable]
public class NoRange {

	public float min;
	public float max;

	public NoRange () {
	}

	public NoRange (float inMin, float inMax) {
		min = inMin;
		max = inMax;
	}

	public float distance {
		get {
			return max - min;
		}
	}

	/// <summary>
	/// A random value between min and max, both ends included.
	/// </summary>
	public float GetRandomFloat () {
		return Random.Range(min, max);
	}
}
