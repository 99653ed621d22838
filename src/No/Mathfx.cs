using UnityEngine;

/// <summary>
/// Easing curves on top of Mathf.
/// </summary>
public static class Mathfx {

	/// <summary>
	/// Eases from inFrom to inTo along a quarter sine: quick at first, slow at the end.
	/// </summary>
	public static float Sinerp (float inFrom, float inTo, float inT) {
		return Mathf.Lerp(inFrom, inTo, Mathf.Sin(inT * Mathf.PI * 0.5f));
	}

	/// <summary>
	/// A shake between -1 and 1 that dies away as inT goes from 0 to 1; 0 at both ends.
	/// </summary>
	public static float Bounce (float inT) {
		inT = Mathf.Clamp(inT, 0f, 1f);
		return Mathf.Sin(inT * Mathf.PI * 4f) * (1f - inT);
	}
}
