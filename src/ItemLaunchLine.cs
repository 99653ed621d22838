/*
 * Stores the line given through FireSetLaunchLine and returns it to launch-line requests; before
 * any line is set, the answer is null.
 */
using UnityEngine;

public class ItemLaunchLine : MonoBehaviour {

	private NoLine mLine;

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleSetLaunchLine += OnSetLaunchLine;
		item.HandleLaunchLineRequest += OnLaunchLineRequest;
	}

	private void OnLaunchLineRequest (ref NoLine inNoLine) {
		inNoLine = mLine;
	}

	private void OnSetLaunchLine (NoLine inLine) {
		mLine = inLine;
	}
}
