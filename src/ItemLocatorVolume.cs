/*
 * Marks its locator as spawning volume items and supplies mVolume as the size, which
 * ItemLocatorActivate passes to the item's FireSetVolume; the editor draws the same box.
 */
using UnityEngine;

public class ItemLocatorVolume : MonoBehaviour {

	public Color mColor = Color.white;
	public Vector3 mVolume = new Vector3 (1, 1, 1);

	private void Awake () {
		ItemLocator locator = GetComponent<ItemLocator>();
		locator.HandleIsVolumeItemRequest += OnIsVolumeRequest;
		locator.HandleVolumeRequest += OnVolumeRequest;
	}

	private void OnDrawGizmos () {
		Gizmos.color = mColor;
		Gizmos.DrawWireCube (transform.position, mVolume);
	}

	private void OnIsVolumeRequest (ref bool inBool) {
		inBool = true;
	}

	private void OnVolumeRequest (ref Vector3 inVector3) {
		inVector3 = mVolume;
	}
}
