/*
 * Turns trigger enter and exit on the player into Player item events. It looks for an Item on the
 * collider's root, so child colliders count, and ignores colliders without one.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour {

	private Player mPlayer;

	void Awake() {
		mPlayer = GetComponent<Player>();
	}

	void OnTriggerEnter(Collider inCol) {
		Item item = inCol.transform.root.GetComponent<Item>();
		if (item == null) {
			return;
		}

		mPlayer.FireItemEnter(item);
	}

	void OnTriggerExit(Collider inCol) {
		Item item = inCol.transform.root.GetComponent<Item>();
		if (item == null) {
			return;
		}

		mPlayer.FireItemExit(item);
	}
}
