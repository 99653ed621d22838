/*
 * Makes its locator a launch point that always allows activation and supplies, as the launch line,
 * the NoLine on the root's direct child named "Line".
 */
using UnityEngine;

public class ItemLocatorLaunchLine : MonoBehaviour {

	private void Awake () {
		ItemLocator locator = GetComponent<ItemLocator>();
		locator.HandleLaunchLineRequest += OnLaunchLineRequest;
		locator.HandleIsLaunch += OnIsLaunch;
		locator.HandleIsActivationAllowedRequest += OnIsActivationAllowedRequest;
	}

	private void OnIsActivationAllowedRequest (ref bool inBool) {
		inBool = true;
	}

	private void OnIsLaunch (ref bool inBool) {
		inBool = true;
	}

	private void OnLaunchLineRequest (ref NoLine inLine) {
		inLine = transform.root.FindChild ("Line").GetComponent<NoLine>();
	}
}
