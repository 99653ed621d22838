/*
 * Event hub for a spawn point that places pooled items. Fire methods broadcast activate and
 * deactivate, and Request methods let attached components say whether activation is allowed,
 * whether the item needs a volume or a launch line, and which one. With no handler, a Request
 * leaves the caller's initial value, so ItemLocatorActivate's defaults apply: allowed true, volume
 * and launch false.
 */
using UnityEngine;

public class ItemLocator : MonoBehaviour {

	public delegate void OnAction ();
	public delegate void OnBoolRequest (ref bool inBool);
	public delegate void OnNoLineRequest (ref NoLine inLine);
	public delegate void OnVector3Request (ref Vector3 inVector3);

	public event OnAction HandleActivate;
	public event OnAction HandleDeactivate;
	public event OnBoolRequest HandleIsActivationAllowedRequest;
	public event OnBoolRequest HandleIsLaunch;
	public event OnBoolRequest HandleIsVolumeItemRequest;
	public event OnNoLineRequest HandleLaunchLineRequest;
	public event OnVector3Request HandleVolumeRequest;

	public void FireActivate () {
		if (HandleActivate != null) {
			HandleActivate ();
		}
	}

	public void FireDeactivate () {
		if (HandleDeactivate != null) {
			HandleDeactivate();
		}
	}

	/// <summary>
	/// The shown handlers overwrite the flag instead of combining it, so with several gates the
	/// last one subscribed decides.
	/// </summary>
	public void RequestIsActivationAllowed (ref bool inBool) {
		if (HandleIsActivationAllowedRequest != null) {
			HandleIsActivationAllowedRequest (ref inBool);
		}
	}

	public void RequestIsVolumeItem (ref bool inBool) {
		if (HandleIsVolumeItemRequest != null) {
			HandleIsVolumeItemRequest (ref inBool);
		}
	}

	public void RequestIsLaunch (ref bool inBool) {
		if (HandleIsLaunch != null) {
			HandleIsLaunch(ref inBool);
		}
	}

	public void RequestLaunchLine (ref NoLine inLine) {
		if (HandleLaunchLineRequest != null) {
			HandleLaunchLineRequest (ref inLine);
		}
	}

	public void RequestVolume (ref Vector3 inVector3) {
		if (HandleVolumeRequest != null) {
			HandleVolumeRequest (ref inVector3);
		}
	}
}
