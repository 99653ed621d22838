/*
 * Forwards this object's trigger entry and exit to the Item's Enter and Exit events.
 */
using UnityEngine;

public class ItemCollision : MonoBehaviour {

	private Item mItem;

	private void Awake () {
		mItem = GetComponent<Item>();
	}

	private void OnTriggerEnter () {
		mItem.FireEnter();
	}

	private void OnTriggerExit () {
		mItem.FireExit();
	}
}
