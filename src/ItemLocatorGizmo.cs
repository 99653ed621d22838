/*
 * Draws a wire sphere of mRadius at the locator in the editor scene view.
 */
using UnityEngine;

public class ItemLocatorGizmo : MonoBehaviour {

	public Color mColor = Color.white;
	public float mRadius = 0.5f;

	private void OnDrawGizmos () {
		Gizmos.color = mColor;
		Gizmos.DrawWireSphere (transform.position, mRadius);
	}
}
