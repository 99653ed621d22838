/*
 * Event hub for the player object. Components on the player subscribe to these events. Callers use
 * the Fire methods to broadcast actions and value changes, and the Request methods to query state.
 * A Request passes a ref value that subscribed handlers overwrite. With several subscribers the
 * last writer wins, and with none the caller's initial value comes back unchanged. Every Fire and
 * Request method checks for null first, so calling one before anyone subscribes does nothing.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public delegate void OnAction();
	public delegate void OnBool(bool inBool);
	/// <summary>
	/// The Request delegates take their argument by ref so that a handler can write the answer back
	/// into the caller's variable.
	/// </summary>
	public delegate void OnBoolRequest(ref bool inBool);
	public delegate void OnFloat(float inFloat);
	public delegate void OnFloatRequest(ref float inFloat);
	public delegate void OnInt(int inInt);
	public delegate void OnIntRequest(ref int inInt);
	public delegate void OnItem(Item inItem);
	public delegate void OnString(string inString);
	public delegate void OnVector3(Vector3 inVector3);
	public delegate void OnVector3Request(ref Vector3 inVector3);

	public event OnAction HandleBrake;
	public event OnAction HandleBounce;
	public event OnAction HandleWaterEnter;
	public event OnAction HandleWaterExit;
	public event OnAction HandleLaunchStart;
	public event OnAction HandleLaunchEnd;
	public event OnAction HandleLaunchExit;
	public event OnAction HandleFuelOff;
	public event OnAction HandleFuelOn;
	public event OnAction HandleFuelFreeBurnStart;
	public event OnAction HandleFuelFreeBurnStop;
	public event OnAction HandleThrustStart;
	public event OnAction HandleThrustStop;
	public event OnAction HandleFireParticles;
	public event OnAction HandleInputDown;
	public event OnAction HandleInputUp;
	public event OnAction HandleRockParticles;

	public event OnBoolRequest HandleIsInWaterRequest;
	public event OnBoolRequest HandleIsOnGroundRequest;

	public event OnFloat HandleFuelBurn;
	public event OnFloat HandleFuelChanged;
	public event OnFloat HandleAddFuel;
	public event OnFloat HandleAddBonusFuel;
	public event OnFloat HandleBonusFuelChanged;
	public event OnFloat HandleSetFuel;
	public event OnFloatRequest HandleFuelRequest;
	public event OnFloatRequest HandleSpeedPercentageRequest;

	/// <summary>
	/// Power-up start and stop carry the power-up's name as a string, so subscribers must match the
	/// exact spelling.
	/// </summary>
	public event OnString HandlePowerUpStart;
	public event OnString HandlePowerUpStop;

	public event OnInt HandleCoinsChanged;
	/// <summary>
	/// PlayerCollision fires item enter and exit when a trigger collider whose root has an Item
	/// touches the player.
	/// </summary>
	public event OnItem HandleItemEnter;
	public event OnItem HandleItemExit;

	public event OnVector3 HandlePositionChanged;
	public event OnVector3Request HandleGroundUpRequest;

	/// <summary>
	/// Handlers run synchronously inside the Fire call, so a handler that fires another event runs
	/// that event to completion before the first Fire returns.
	/// </summary>
	public void FireBrake() { if (HandleBrake != null) { HandleBrake(); } }
	public void FireAddFuel(float inFloat) { if (HandleAddFuel != null) { HandleAddFuel(inFloat); } }
	public void FireAddBonusFuel(float inFloat) { if (HandleAddBonusFuel != null) { HandleAddBonusFuel(inFloat); } }
	public void FireBonusFuelChanged(float inFloat) { if (HandleBonusFuelChanged != null) { HandleBonusFuelChanged(inFloat); } }
	public void FireFuelBurn(float inFloat) { if (HandleFuelBurn != null) { HandleFuelBurn(inFloat); } }
	public void FireFuelChanged(float inFloat) { if (HandleFuelChanged != null) { HandleFuelChanged(inFloat); } }
	public void FireFuelOff() { if (HandleFuelOff != null) { HandleFuelOff(); } }
	public void FireFuelOn() { if (HandleFuelOn != null) { HandleFuelOn(); } }
	public void FireFuelFreeBurnStart() { if (HandleFuelFreeBurnStart != null) { HandleFuelFreeBurnStart(); } }
	public void FireFuelFreeBurnStop() {if (HandleFuelFreeBurnStop != null) { HandleFuelFreeBurnStop(); } }
	public void FireSetFuel(float inFloat) { if (HandleSetFuel != null) { HandleSetFuel(inFloat); } }
	public void FireInputUp() { if (HandleInputUp != null) { HandleInputUp(); } }
	public void FireInputDown() { if (HandleInputDown != null) { HandleInputDown(); } }
	public void FireBounce() { if (HandleBounce != null) { HandleBounce(); } }
	public void FireThrustStart() { if (HandleThrustStart != null) { HandleThrustStart(); } }
	public void FireThrustStop() { if (HandleThrustStop != null) { HandleThrustStop(); } }
	public void FireLaunchStart() { if (HandleLaunchStart != null) { HandleLaunchStart(); } }
	public void FireLaunchExit() { if (HandleLaunchExit != null) { HandleLaunchExit(); } }
	public void FireLaunchEnd() { if (HandleLaunchEnd != null) { HandleLaunchEnd(); } }
	public void FireItemEnter(Item inItem) { if (HandleItemEnter != null) { HandleItemEnter(inItem); } }
	public void FireItemExit(Item inItem) { if (HandleItemExit != null) { HandleItemExit(inItem); } }
	public void FireFireParticles() { if (HandleFireParticles != null) { HandleFireParticles(); } }
	public void FireRockParticles() { if (HandleRockParticles != null) { HandleRockParticles(); } }
	public void FireWaterEnter() { if (HandleWaterEnter != null) { HandleWaterEnter(); } }
	public void FireWaterExit() { if (HandleWaterExit != null) { HandleWaterExit(); } }

	public void FirePowerUpStart(string inPower) { if (HandlePowerUpStart != null) { HandlePowerUpStart(inPower); } }
	public void FirePowerUpStop(string inPower) { if (HandlePowerUpStop != null) { HandlePowerUpStop(inPower); } }
	public void FireCoinsChanged(int inCoins) { if (HandleCoinsChanged != null) { HandleCoinsChanged(inCoins); } }
	/// <summary>
	/// Vector3 is a struct, so position handlers receive a copy and cannot move the player through
	/// it.
	/// </summary>
	public void FirePositionChanged(Vector3 inPos) { if (HandlePositionChanged != null) { HandlePositionChanged(inPos); } }

	/// <summary>
	/// Example: a caller sets a bool to false and calls RequestIsOnGround. If a subscribed handler
	/// writes true, the caller sees true; otherwise false remains.
	/// </summary>
	public void RequestFuel (ref float inFloat) { if (HandleFuelRequest != null) { HandleFuelRequest(ref inFloat); } }
	public void RequestGroundUp(ref Vector3 inVector3) { if (HandleGroundUpRequest != null) { HandleGroundUpRequest(ref inVector3); } }
	public void RequestIsOnGround (ref bool inBool) { if (HandleIsOnGroundRequest != null) { HandleIsOnGroundRequest(ref inBool); } }
	public void RequestIsInWater (ref bool inBool) { if (HandleIsInWaterRequest != null) { HandleIsInWaterRequest(ref inBool); } }
	public void RequestSpeedPercentage (ref float inFloat) { if (HandleSpeedPercentageRequest != null) { HandleSpeedPercentageRequest(ref inFloat); } }
}
