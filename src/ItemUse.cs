/*
 * Lowers mCount by one on each activation, never below zero, and reports what remains to use-count
 * requests.
 */
using UnityEngine;

public class ItemUse : MonoBehaviour {

	public int mCount = 0;

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleUseCountRequest += OnUseCountRequest;
		item.HandleActivate += OnActivate;
	}

	private void OnActivate () {
		mCount--;
		if (mCount < 0) {
			mCount = 0;
		}
	}

	private void OnUseCountRequest (ref int inInt) {
		inInt = mCount;
	}
}
