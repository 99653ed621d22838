/*
 * Passes each message straight through to Unity's Debug.Log.
 */
using UnityEngine;

public static class NoDebug {

	public static void Log (string inString) {
		Debug.Log(inString);
	}
}
