using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calls back on key presses and releases. The first AddEvent of a scene makes a "NoKey" object
/// that watches Input every frame.
/// </summary>
public class NoKey : MonoBehaviour {

	public enum Type {
		kDown,
		kUp
	}

	public delegate void OnAction ();

	private static NoKey sInstance;
	// One entry per AddEvent, at the same index in each list.
	private static List<KeyCode> sKeys = new List<KeyCode>();
	private static List<Type> sTypes = new List<Type>();
	private static List<OnAction> sCallbacks = new List<OnAction>();

	public static void AddEvent (KeyCode inKey, Type inType, OnAction inCallback) {
		if (sInstance == null) {
			// The watcher went with the last scene, and so did whoever its events called.
			RemoveAllEvents();
			GameObject go = new GameObject("NoKey");
			sInstance = go.AddComponent<NoKey>();
		}

		sKeys.Add(inKey);
		sTypes.Add(inType);
		sCallbacks.Add(inCallback);
	}

	public static void RemoveAllEvents () {
		sKeys.Clear();
		sTypes.Clear();
		sCallbacks.Clear();
	}

	void Update () {
		// Count is read each pass, as a callback may remove every event.
		for (int i = 0; i < sKeys.Count; i++) {
			bool isTriggered = false;

			switch (sTypes[i]) {

			case Type.kDown:
				isTriggered = Input.GetKeyDown(sKeys[i]);
				break;

			case Type.kUp:
				isTriggered = Input.GetKeyUp(sKeys[i]);
				break;

			}

			if (isTriggered && sCallbacks[i] != null) {
				sCallbacks[i]();
			}
		}
	}
}
