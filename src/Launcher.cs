/*
 * Event hub for launch power: FirePowerChanged broadcasts each new value, and RequestPower lets a
 * handler write the power into a ref, leaving the caller's value when none is attached.
 */
using UnityEngine;

public class Launcher : MonoBehaviour {

	public delegate void OnFloat (float inFloat);
	public delegate void OnFloatRequest (ref float inFloat);

	public event OnFloat HandlePowerChanged;
	public event OnFloatRequest HandlePowerRequest;

	public void FirePowerChanged (float inPower) {
		if (HandlePowerChanged != null) {
			HandlePowerChanged (inPower);
		}
	}

	public void RequestPower (ref float inFloat) {
		if (HandlePowerRequest != null) {
			HandlePowerRequest (ref inFloat);
		}
	}
}
