using UnityEngine;

/// <summary>
/// A line through the world positions of this object's children, in child order.
/// </summary>
public class NoLine : MonoBehaviour {

	/// <summary>
	/// World positions of the points, read fresh each time.
	/// </summary>
	public Vector3[] points {
		get {
			Transform lineTransform = transform;
			Vector3[] linePoints = new Vector3[lineTransform.childCount];

			for (int i = 0; i < linePoints.Length; i++) {
				linePoints[i] = lineTransform.GetChild(i).position;
			}

			return linePoints;
		}
	}

	/// <summary>
	/// Distance along the line to each point; the first is 0 and the last is the line's length.
	/// </summary>
	public float[] distances {
		get {
			Vector3[] linePoints = points;
			float[] lineDistances = new float[linePoints.Length];

			for (int i = 1; i < linePoints.Length; i++) {
				lineDistances[i] = lineDistances[i - 1] + (linePoints[i] - linePoints[i - 1]).magnitude;
			}

			return lineDistances;
		}
	}
}
