using UnityEngine;

/// <summary>
/// Moves its NoLinePoint along the line at mVel units a second and keeps this transform on it.
/// </summary>
public class NoLinePointMover : MonoBehaviour {

	public enum Repeat {
		kHold
	}

	public delegate void OnAction ();
	public event OnAction HandleEndOfLine;

	public NoLinePoint mLinePoint;
	public float mVel;
	public Repeat mRepeat;

	void Update () {
		if (mLinePoint == null || mLinePoint.line == null) {
			return;
		}

		float[] distances = mLinePoint.line.distances;
		float length = 0f;
		if (distances.Length > 0) {
			length = distances[distances.Length - 1];
		}

		mLinePoint.distance += mVel * Time.deltaTime;

		if (mLinePoint.distance >= length) {
			switch (mRepeat) {

			case Repeat.kHold:
				// Stays at the end; fires each frame until the listener takes the line away.
				mLinePoint.distance = length;
				transform.position = mLinePoint.position;
				FireEndOfLine();
				break;

			}
		}
		else {
			transform.position = mLinePoint.position;
		}
	}

	private void FireEndOfLine () {
		if (HandleEndOfLine != null) {
			HandleEndOfLine();
		}
	}
}
