/*
 * Whenever the camera bounds change, pins the first child sprite to the bottom edge of the view,
 * keeping its x and z.
 */
using UnityEngine;

public class ItemLandIndicator : MonoBehaviour {

	private const float kVisFloor = 3.0f;
	private float mCameraSize;
	private Transform mSpriteTransform;

	private void Awake () {
		mSpriteTransform = transform.GetChild (0);
	}

	private void Start () {
		GameCamera gc = null;
		Game.sInstance.RequestGameCamera (ref gc);
		gc.HandleBoundsUpdated += OnBoundsUpdated;
	}

	private void OnBoundsUpdated (Vector3 inLowerLeft, Vector3 inUpperRight) {
		Vector3 pos = mSpriteTransform.position;
		pos.y = inLowerLeft.y;
		mSpriteTransform.position = pos;

		// The sprite is hidden while that edge is below y 3; a lower bound of 2.5 hides it.
		if (pos.y < kVisFloor) {
			mSpriteTransform.renderer.enabled = false;
		} else {
			mSpriteTransform.renderer.enabled = true;
		}
	}
}
