/*
 * Lets the item's trigger size be set and read through its Item: FireSetVolume replaces the
 * BoxCollider size, and volume requests return the current size.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ItemVolume : MonoBehaviour {

	private BoxCollider mCollider;

	private void Awake () {
		mCollider = GetComponent<BoxCollider>();
		mCollider.isTrigger = true;

		Item item = GetComponent<Item>();
		item.HandleSetVolume += OnSetVolume;
		item.HandleVolumeRequest += OnVolumeRequest;
	}

	private void OnVolumeRequest (ref Vector3 inVector3) {
		inVector3 = mCollider.size;
	}

	private void OnSetVolume (Vector3 inVector3) {
		mCollider.size = inVector3;
	}
}
