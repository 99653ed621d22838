/*
 * Game is a central event hub. Components subscribe to its events. Other code calls its Fire
 * methods to broadcast notifications, or its Request methods to ask subscribers to fill in a
 * reference to a shared component or a number. A static instance set in Awake gives global access,
 * so callers must not use it before that Awake has run. Every Fire and Request method first checks
 * for subscribers and does nothing when there are none.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	/// <summary>
	/// Null until Awake runs; if a second Game awakes, it overwrites this with itself.
	/// </summary>
	public static Game sInstance;
	#region delegates
	public delegate void OnInt(int inInt);
	public delegate void OnFloat(float inFloat);
	public delegate void OnVector3(Vector3 inVector3);
	public delegate void OnAction();
	/// <summary>
	/// The Request delegates take a ref parameter so a subscriber can write its answer straight
	/// into the caller's variable.
	/// </summary>
	public delegate void OnBoolRequest(ref bool inBool);
	public delegate void OnIntRequest(ref int inInt);
	public delegate void OnLauncherRequest(ref Launcher inLauncher);
	public delegate void OnPlayerRequest(ref Player inPlayer);
	public delegate void OnGameCameraRequest(ref GameCamera inGameCamera);
	public delegate void OnStatsRequest(ref Stats inStats);
	public delegate void OnHudRequest(ref Hud inHud);
	public delegate void OnWorldRequest(ref World inWorld);
	#endregion

	#region events
	public event OnInt HandleAddPoints;
	public event OnInt HandlePointsAdded;
	public event OnAction HandleCameraShake;
	public event OnAction HandleGuiCameraShake;
	public event OnInt HandleDistanceChanged;
	public event OnAction HandleGameStart;
	public event OnAction HandleGameOver;
	public event OnInt HandleMultiplierChanged;
	public event OnAction HandleMultiplierHit;
	public event OnInt HandlePointsChanged;
	public event OnIntRequest HandlePointsRequest;
	public event OnIntRequest HandleDistanceRequest;
	public event OnLauncherRequest HandleLauncherRequest;
	public event OnPlayerRequest HandlePlayerRequest;
	public event OnGameCameraRequest HandleGameCameraRequest;
	public event OnStatsRequest HandleStatsRequest;
	public event OnHudRequest HandleHudRequest;
	public event OnWorldRequest HandleWorldRequest;
	#endregion

	void Awake () {
		sInstance = this;
	}

	public void FireAddPoints(int inPoints) {
		// Invoking an event with no subscribers would throw a NullReferenceException, so each Fire
		// method checks first.
		if (HandleAddPoints != null) {
			HandleAddPoints(inPoints);
		}
	}
	
	public void FireCameraShake() {
		if (HandleCameraShake != null) {
			HandleCameraShake();
		}
	}
	
	public void FireDistanceChanged(int inDistance) {
		if (HandleDistanceChanged != null) {
			HandleDistanceChanged(inDistance);
		}
	}
	
	public void FireGameStart() {
		if (HandleGameStart != null) {
			HandleGameStart();
		}
	}
	
	public void FireGameOver() {
		if (HandleGameOver != null) {
			HandleGameOver();
		}
	}
	
	public void FireGuiCameraShake() {
		if (HandleGuiCameraShake != null) {
			HandleGuiCameraShake();
		}
	}
	
	public void FireMultiplierChanged(int inMultiplier) {
		if (HandleMultiplierChanged != null) {
			HandleMultiplierChanged(inMultiplier);
		}
	}
	
	public void FirePointsChanged(int inScore) {
		if (HandlePointsChanged != null) {
			HandlePointsChanged(inScore);
		}
	}
	
	public void FireMultiplierHit() {
		if (HandleMultiplierHit != null) {
			HandleMultiplierHit();
		}
	}

	public void FirePointsAdded(int inInt) {
		if (HandlePointsAdded != null) {
			HandlePointsAdded(inInt);
		}
	}

	/// <summary>
	/// The caller's variable is passed by ref to every subscriber. With several subscribers, the
	/// last one to assign wins. With none, the variable keeps whatever the caller set, such as
	/// null.
	/// </summary>
	public void RequestGameCamera(ref GameCamera inGameCamera) {
		if (HandleGameCameraRequest != null) {
			HandleGameCameraRequest(ref inGameCamera);
		}
	}
	
	public void RequestHud(ref Hud inHud) {
		if (HandleHudRequest != null) {
			HandleHudRequest(ref inHud);
		}
	}
	
	public void RequestLauncher(ref Launcher inLauncher) {
		if (HandleLauncherRequest != null) {
			HandleLauncherRequest(ref inLauncher);
		}
	}
	
	public void RequestPlayer(ref Player inPlayer) {
		if (HandlePlayerRequest != null) {
			HandlePlayerRequest(ref inPlayer);
		}
	}
	
	public void RequestStats(ref Stats inStats) {
		if (HandleStatsRequest != null) {
			HandleStatsRequest(ref inStats);
		}
	}
	
	public void RequestWorld(ref World inWorld) {
		if (HandleWorldRequest != null) {
			HandleWorldRequest(ref inWorld);
		}
	}

	/// <summary>
	/// An int request keeps the caller's starting value, for example 0, if nothing handles it.
	/// </summary>
	public void RequestPoints(ref int inInt) {
		if (HandlePointsRequest != null) {
			HandlePointsRequest(ref inInt);
		}
	}

	public void RequestDistance(ref int inInt) {
		if (HandleDistanceRequest != null) {
			HandleDistanceRequest(ref inInt);
		}
	}
}
