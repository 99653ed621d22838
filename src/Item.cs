/*
 * Message hub through which an item's separate components talk: Fire methods broadcast to every
 * subscriber, and Request methods pass a ref value through the subscribers so they can overwrite
 * it. Each method checks for a null event first, so with no subscriber a Fire call does nothing
 * and a Request leaves the caller's starting value, which then acts as the default. Components
 * such as ItemFuel, ItemPoints and ItemBlock attach in their Awake.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	/// <summary>
	/// How many copies of this item WorldItems makes for its pool.
	/// </summary>
	public int mInstanceCount = 4;
	public delegate void OnAction ();
	public delegate void OnBlockExplosion (ItemBlock inBlockHit, float inRadius, float inForce, Vector3 inGravity, Vector3 inHitPos);
	public delegate void OnBlockHit (ItemBlock inBlock);
	/// <summary>
	/// Request delegates take a ref so handlers write the answer into the caller's variable; with
	/// several handlers, each runs in subscription order and the last write wins.
	/// </summary>
	public delegate void OnBoolRequest (ref bool inBool);
	public delegate void OnFloatFloatRequest (ref float inMin, ref float inMax);
	public delegate void OnFloatRequest (ref float inFloat);
	public delegate void OnInt (int inInt);
	public delegate void OnIntRequest (ref int inInt);
	public delegate void OnNoLineRequest (ref NoLine inNoLine);
	public delegate void OnNoline (NoLine inLine);
	public delegate void OnPowerUpTypeRequest (ref ItemPowerUp.Type inType);
	public delegate void OnVector3 (Vector3 inVector3);
	public delegate void OnVector3Request (ref Vector3 inVector3);

	public event OnAction HandleActivate;
	public event OnAction HandleEnter;
	public event OnAction HandleExit;
	public event OnBlockHit HandleBlockHit;
	public event OnBlockExplosion HandleBlockExplosion;
	public event OnBoolRequest HandleIsBounceRequest;
	public event OnFloatRequest HandleFuelRequest;
	public event OnFloatRequest HandleSlowRequest;
	public event OnIntRequest HandlePointsRequest;
	public event OnIntRequest HandleUseCountRequest;
	public event OnPowerUpTypeRequest HandlePowerUpTypeRequest;
	public event OnNoline HandleSetLaunchLine;
	public event OnNoLineRequest HandleLaunchLineRequest;
	public event OnVector3 HandleSetVolume;
	public event OnVector3Request HandleVolumeRequest;

	/// <summary>
	/// ItemLocatorActivate calls this after placing and enabling a pooled item; handlers reset
	/// per-use state such as block poses, the multiplier flag and the use count.
	/// </summary>
	public void FireActivate () {
		if (HandleActivate != null) {
			HandleActivate();
		}
	}

	/// <summary>
	/// Reaches every ItemBlock under the root and also ItemBlocks; the hit block hides itself, and
	/// ItemBlocks answers with FireBlockExplosion.
	/// </summary>
	public void FireBlockHit (ItemBlock inBlock) {
		if (HandleBlockHit != null) {
			HandleBlockHit (inBlock);
		}
	}

	public void FireBlockExplosion (ItemBlock inBlockHit, float inRadius, float inForce, Vector3 inGravity, Vector3 inHitPos) {
		if (HandleBlockExplosion != null) {
			HandleBlockExplosion (inBlockHit, inRadius, inForce, inGravity, inHitPos);
		}
	}

	/// <summary>
	/// Raised by ItemCollision on trigger entry and by ItemBlocks after a block hit.
	/// </summary>
	public void FireEnter () {
		if (HandleEnter != null) {
			HandleEnter();
		}
	}

	public void FireExit () {
		if (HandleExit != null) {
			HandleExit();
		}
	}

	public void FireSetLaunchLine (NoLine inLine) {
		if (HandleSetLaunchLine != null) {
			HandleSetLaunchLine (inLine);
		}
	}

	public void FireSetVolume (Vector3 inVector3) {
		if (HandleSetVolume != null) {
			HandleSetVolume (inVector3);
		}
	}

	public void RequestFuel (ref float inFloat) {
		if (HandleFuelRequest != null) {
			HandleFuelRequest (ref inFloat);
		}
	}

	public void RequestIsBounce (ref bool inBool) {
		if (HandleIsBounceRequest != null) {
			HandleIsBounceRequest (ref inBool);
		}
	}

	public void RequestPoints (ref int inInt) {
		if (HandlePointsRequest != null) {
			HandlePointsRequest (ref inInt);
		}
	}

	public void RequestPowerUpType (ref ItemPowerUp.Type inType) {
		if (HandlePowerUpTypeRequest != null) {
			HandlePowerUpTypeRequest (ref inType);
		}
	}

	public void RequestSlow (ref float inFloat) {
		if (HandleSlowRequest != null) {
			HandleSlowRequest (ref inFloat);
		}
	}

	/// <summary>
	/// Null unless a line was stored earlier through FireSetLaunchLine.
	/// </summary>
	public void RequestLaunchLine (ref NoLine inLine) {
		if (HandleLaunchLineRequest != null) {
			HandleLaunchLineRequest (ref inLine);
		}
	}

	public void RequestUseCount (ref int inInt) {
		if (HandleUseCountRequest != null) {
			HandleUseCountRequest (ref inInt);
		}
	}

	public void RequestVolume (ref Vector3 inVector3) {
		if (HandleVolumeRequest != null) {
			HandleVolumeRequest (ref inVector3);
		}
	}
}
