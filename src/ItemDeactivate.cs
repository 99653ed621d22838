/*
 * Hides a pooled item when it is entered, if mIsDeactivateOnEnter is set, or once it lies more
 * than 10 units left of the camera's left edge.
 */
using UnityEngine;
using System.Collections;

public class ItemDeactivate : MonoBehaviour {

	private Transform mTransform;
	public bool mIsDeactivateOnEnter = true;

	private void Awake () {
		mTransform = transform;
		Item item = GetComponent<Item>();
		item.HandleEnter += OnEnter;
		item.HandleActivate += OnActivate;
	}

	private void OnActivate () {
		StartCoroutine (OffScreenCheck());
	}

	private void OnEnter () {
		if (mIsDeactivateOnEnter) {
			gameObject.SetActive (false);
		}
	}

	private IEnumerator OffScreenCheck () {
		GameCamera gc = null;
		Game.sInstance.RequestGameCamera (ref gc);
		Vector2 lowerLeft = Vector2.zero;
		Vector2 upperRight = Vector2.zero;

		// Checked once per second while active; deactivating the object stops the coroutine, and
		// each FireActivate starts a new one.
		while (gameObject.activeInHierarchy) {

			gc.RequestBounds (ref lowerLeft, ref upperRight);
			if (mTransform.position.x < lowerLeft.x - 10) {
				gameObject.SetActive (false);
			}

			yield return new WaitForSeconds (1.0f);
		}
	}
}
