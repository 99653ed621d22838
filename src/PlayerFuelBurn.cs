using UnityEngine;

/// <summary>
/// Burns fuel while thrusting, but only after the launch ramp has ended.
/// </summary>
public class PlayerFuelBurn : MonoBehaviour
{
	//
	//   Private Members
	//
	
	private bool mIsFuelOn;
	private bool mIsLaunched;
	private Player mPlayer;

	//
	//   Public Members
	//
	
	public float mRate = 5.0f;
	
	//
	//   Unity callbacks
	//
	
	void Awake()
	{
		// Cache ourselves for speed
		mPlayer = GetComponent<Player>();

		// Hook up to our events
		mPlayer.HandleFuelOn += OnFuelOn;
		mPlayer.HandleFuelOff += OnFuelOff;
		mPlayer.HandleLaunchExit += OnLaunchExit;
		mPlayer.HandleLaunchEnd += OnLaunchEnd;
	}
	
	//
	//   Event Responses
	//
	
	void OnFuelOff()
	{
		mIsFuelOn = false;
		mPlayer.FireThrustStop();
	}
	
	void OnFuelOn()
	{
		mIsFuelOn = true;
		// Thrust restarts on refuel only after launch; during the ramp it is started by the launch
		// exit instead.
		if (mIsLaunched)
		{
			mPlayer.FireThrustStart();
		}
	}
	
	void OnLaunchExit()
	{
		mPlayer.FireThrustStart();
	}
	
	void OnLaunchEnd()
	{
		mIsLaunched = true;
	}
	
	void Update()
	{
		// If we are throttle then we should burn fuel
		if (mIsLaunched && mIsFuelOn)
		{
			// mRate is fuel per second; free burn and empty state are filtered out by the fuel
			// component.
			mPlayer.FireFuelBurn(mRate * Time.deltaTime);
		}
	}
}
