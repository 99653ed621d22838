using UnityEngine;

/// <summary>
/// A place on a NoLine, given as the distance along it.
/// </summary>
public class NoLinePoint : MonoBehaviour {

	public NoLine line;
	public float distance;

	/// <summary>
	/// World position at distance along the line; before the start or past the end it stays on the
	/// first or last point.
	/// </summary>
	public Vector3 position {
		get {
			Vector3[] points = line.points;
			float[] distances = line.distances;

			if (points.Length == 0) {
				return Vector3.zero;
			}

			if (distance <= 0f) {
				return points[0];
			}

			for (int i = 1; i < points.Length; i++) {
				if (distance <= distances[i]) {
					float segment = distances[i] - distances[i - 1];
					float t = 1f;
					if (segment > 0f) {
						t = (distance - distances[i - 1]) / segment;
					}
					return points[i - 1] + (points[i] - points[i - 1]) * t;
				}
			}

			return points[points.Length - 1];
		}
	}

	/// <summary>
	/// Back to the start of the line.
	/// </summary>
	public void Reset () {
		distance = 0f;
	}
}
