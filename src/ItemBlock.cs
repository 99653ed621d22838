/*
 * One breakable piece of a multi-block item: it waits as a kinematic trigger at its start pose.
 * When any block under the same root Item is touched, that block hides and the rest are flung by
 * an explosion, then pulled by their own gravity or pushed up below the ocean surface.
 * FireActivate on that Item restores pose, physics and layer for reuse.
 */
using UnityEngine;

public class ItemBlock : MonoBehaviour {

	private Quaternion mStartRotation;
	private Transform mTransform;
	private Vector3 mStartPos;

	private Vector3 mGravity;
	private Vector3 mBuoyancyForce;

	private void Awake () {
		mBuoyancyForce = new Vector3(0, 9.8f, 0);
		mTransform = transform;
		mStartPos = transform.localPosition;
		mStartRotation = transform.localRotation;

		// A Rigidbody added here starts kinematic with built-in gravity off, moves only in X and
		// Y, and spins only about Z.
		if (rigidbody == null) {
			gameObject.AddComponent<Rigidbody>();
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}

		if (collider == null) {
			Debug.LogError (transform.parent.name + " ItemBlock Sprite doesn't have a collider");
		}

		collider.isTrigger = true;

		Item item = transform.root.GetComponent<Item>();
		item.HandleActivate += Reset;
		item.HandleBlockHit += OnBlockHit;
		item.HandleBlockExplosion += OnBlockExplosion;
	}

	private void FixedUpdate () {
		// Forces apply only after an explosion has made the body dynamic with nonzero gravity;
		// below Ocean.kSurface a fixed upward 9.8 replaces gravity.
		if (rigidbody.isKinematic == false && mGravity != Vector3.zero) {

			if (mTransform.position.y < Ocean.kSurface) {
				rigidbody.AddForce (mBuoyancyForce, ForceMode.Force);
			} else {
				rigidbody.AddForce (mGravity, ForceMode.Force);
			}
		}
	}

	// --------------------------------------------------
	// HANDLERS
	// --------------------------------------------------
	private void OnBlockExplosion (ItemBlock inBlockHit, float inRadius, float inForce, Vector3 inGravity, Vector3 inPlayerPos) {

		// Sanity Check
		if (inBlockHit == this) {
			return;
		}

		mGravity = inGravity;

		collider.enabled = false;
		rigidbody.isKinematic = false;
		rigidbody.AddExplosionForce (inForce, inPlayerPos, inRadius);
	}

	private void OnBlockHit (ItemBlock inBlock) {
		// Any hit turns off every block's collider, so one touch yields one hit per activation.
		collider.enabled = false;

		// Sanity Check
		if (inBlock == this) {
			gameObject.SetActive (false);
		}
	}

	// ==================================================
	// COLLISIONS
	// ==================================================
	private void OnTriggerEnter () {
		transform.root.GetComponent<Item>().FireBlockHit (this);
	}

	// ==================================================
	// HELPERS
	// ==================================================
	private void Reset () {
		gameObject.SetActive (true);
		collider.enabled = true;

		if (rigidbody.isKinematic == false) {
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}

		transform.localPosition = mStartPos;
		transform.localRotation = mStartRotation;
		gameObject.layer = LayerMask.NameToLayer ("Item");
	}
}
