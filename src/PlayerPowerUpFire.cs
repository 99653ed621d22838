using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerPowerUpFire : MonoBehaviour
{
	//
	//   Private Members
	//

	private bool mIsRunning;
	private float mT;
	private float mGoalTime;
	private Player mPlayer;

	//
	//   Public Members
	//

	public float mTime = 15;

	//
	//   Unity callbacks
	//

	void Start()
	{
		Game.sInstance.HandleGameStart += OnGameStart;
	}

	//
	//  Event Responses
	//

	void OnGameStart()
	{
		mPlayer = GetComponent<Player>();

		mPlayer.HandleItemEnter += OnItemEnter;
		mPlayer.HandleFuelOff += OnFuelOff;
	}

	void OnFuelOff()
	{
		// Running our count down in air is not good
		if (mIsRunning)
		{
			// Running out of fuel ends the power-up at once by jumping the timer to the goal.
			mT = mGoalTime;
		}
	}

	void OnItemEnter(Item inItem)
	{
		ItemPowerUp.Type powerupType = ItemPowerUp.Type.kNone;

		inItem.RequestPowerUpType(ref powerupType);
		if (powerupType != ItemPowerUp.Type.kFire)
		{
			return;
		}

		GetComponent<Player>().FireFireParticles();

		// Add time in case we already have some
		mGoalTime += mTime;

		// If we are already running it again does nothing
		if (mT == 0.0f)
		{
			StartCoroutine(UpdateTime());
			mPlayer.FirePowerUpStart("Fire");
			// Paired with the stop at the end of UpdateTime, so the free burn count stays
			// balanced.
			mPlayer.FireFuelFreeBurnStart();

			NoSoundManager.sInstance.Play("PowerUpB");
		}
	}

	private IEnumerator UpdateTime()
	{
		mIsRunning = true;

		while (mT < mGoalTime)
		{
			mT += Time.deltaTime;

			yield return null;
		}

		mIsRunning = false;
		mPlayer.FirePowerUpStop("Fire");
		mPlayer.FireFuelFreeBurnStop();

		mT = 0.0f;
		mGoalTime = 0.0f;
	}
}
