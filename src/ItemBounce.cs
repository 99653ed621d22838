/*
 * Marks the item as bouncy by answering bounce requests with true.
 */
using UnityEngine;

public class ItemBounce : MonoBehaviour {

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleIsBounceRequest += OnIsBounceRequest;
	}

	private void OnIsBounceRequest (ref bool inBool) {
		inBool = true;
	}
}
