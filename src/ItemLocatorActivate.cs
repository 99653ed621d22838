/*
 * On activation, checks the locator's gate, asks the World for an item by this object's name and
 * height, places and activates it, then passes on an optional trigger volume and launch line.
 */
using UnityEngine;

public class ItemLocatorActivate : MonoBehaviour {

	private ItemLocator mItemLocator;

	private void Awake () {
		mItemLocator = GetComponent<ItemLocator>();
		mItemLocator.HandleActivate += OnActivate;
	}

	private void OnActivate () {
		bool isLaunch = false;
		bool isVolume = false;
		
		Item item = null;
		NoLine line = null;
		Vector3 volume = Vector3.zero;
		World world = null;

		bool isActivationAllowed = true;
		mItemLocator.RequestIsActivationAllowed (ref isActivationAllowed);
		if (isActivationAllowed == false) {
			return;
		}

		Game.sInstance.RequestWorld (ref world);

		world.RequestItem (name, transform.position.y, ref item);

		// A null item means none was available, so the spawn is skipped with a log.
		if (item == null) {
			Debug.Log ("Not Enough Items: " + name);
			return;
		}
		item.transform.position = transform.position;
		item.gameObject.SetActive (true);
		item.FireActivate();

		mItemLocator.RequestIsVolumeItem (ref isVolume);
		if (isVolume) {
			mItemLocator.RequestVolume (ref volume);
			item.FireSetVolume (volume);
		}

		mItemLocator.RequestIsLaunch (ref isLaunch);
		// A launch locator also reports its position to the World as a start position, even when
		// it finds no line.
		if (isLaunch) {
			mItemLocator.RequestLaunchLine (ref line);
			if (line != null) {
				item.FireSetLaunchLine (line);
			}
			world.FireStartPos (transform.position);
		}
	}

}
