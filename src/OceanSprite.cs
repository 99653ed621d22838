/*
 * Builds a strip of 24 ocean tiles, 8 units apart, from one child template, then recycles them.
 * Whenever the camera bounds update, tiles whose x has fallen left of the view move to the right
 * end of the strip, so the water appears endless.
 */
using UnityEngine;
using System.Collections.Generic;

public class OceanSprite : MonoBehaviour {

	private const float kWidth = 8f;
	private const float kXOffset = -10f;
	private const float kYOffset = 0.2f;
	private const int kCount = 24;

	private Transform[] mSpriteTransforms;

	void Awake() {
		mSpriteTransforms = new Transform[kCount];
		mSpriteTransforms[0] = transform.GetChild(0);
		// Detached so the template keeps a world position independent of this object; the clones
		// are also created without a parent.
		mSpriteTransforms[0].parent = null;

		for (int i = 1; i < kCount; i++) {
			GameObject ocean = Object.Instantiate(mSpriteTransforms[0].gameObject)
				as GameObject;
			ocean.name = mSpriteTransforms[0].name;
			mSpriteTransforms[i] = ocean.transform;
		}
	}

	void Start() {
		GameCamera gameCamera = null;
		Game.sInstance.RequestGameCamera(ref gameCamera);
		gameCamera.HandleBoundsUpdated += OnGameCameraBoundsUpdate;

		World world = null;
		float depth = 0f;
		Game.sInstance.RequestWorld(ref world);
		Vector3 pos = Vector3.zero;

		world.RequestDepth(WorldDepth.Layer.kOcean, ref depth);
		pos.y = Ocean.kSurface + kYOffset;
		pos.z = depth;

		for (int i = 0; i < mSpriteTransforms.Length; i++) {
			pos.x = i * kWidth;
			mSpriteTransforms[i].position = pos;
		}
	}

	private void OnGameCameraBoundsUpdate (Vector3 inLowerLeft,
			Vector3 inUpperRight) {
		// The cutoff moves 10 units left of the visible edge, so a tile is recycled only once its
		// x passes that point.
		inLowerLeft.x += kXOffset;

		// Check if sprite is offscreen and
		// reposition it offscreen to the right
		Vector3 pos;
		List<int> offScreenIndices = new List<int>();
		for (int i = 0; i < mSpriteTransforms.Length; i++) {
			if (mSpriteTransforms[i].position.x < inLowerLeft.x) {
				offScreenIndices.Add(i);
			}
		}

		// Find the farthest right sprite
		float maxX = 0f;
		for (int i = 0; i < mSpriteTransforms.Length; i++) {
			if (mSpriteTransforms[i].position.x > maxX) {
				maxX = mSpriteTransforms[i].position.x;
			}
		}

		// Reset offscreen sprites
		for (int i = 0; i < offScreenIndices.Count; i++) {
			// Example: with the rightmost tile at 184 and two tiles offscreen, they move to 192
			// and 200, keeping the 8-unit spacing.
			maxX += kWidth;
			pos = mSpriteTransforms[offScreenIndices[i]].position;
			pos.x = maxX;
			mSpriteTransforms[offScreenIndices[i]].position = pos;
		}
	}
}
