/*
 * Keeps the running point total and a multiplier between 1 and 9 for Game. It answers point
 * requests and raises events when points are added or the multiplier changes.
 */
using UnityEngine;

public class GamePoints : MonoBehaviour 
{
	private Game mGame;
	private int mPoints;
	private int mMultiplier = 1;
	
	public GamePoints()
	{
	}
	
	void Start()
	{
		mGame = GetComponent<Game>();
		mGame.HandlePointsRequest += OnPointsRequest;
		mGame.HandleAddPoints += AddPoints;
		mGame.HandleMultiplierHit += OnPointMultiplierHit;
	}

	private void OnPointMultiplierHit()
	{
		// At the cap nothing happens, so no change event fires.
		if(mMultiplier == 9)
			return;
		
		mMultiplier++;
		mMultiplier = Mathf.Clamp(mMultiplier, 1, 9);
		mGame.FireMultiplierChanged(mMultiplier);
	}


	
	private void AddPoints(int inInt)
	{
		// Adding zero changes nothing and fires no events.
		if(inInt == 0)
			return;
		
		//only apply the multiplier if points are being added
		if(inInt > 0)
		{
			// For example, 10 points at multiplier 3 add 30 and report 30 as added.
			mPoints += inInt * mMultiplier;
			mGame.FirePointsAdded(inInt * mMultiplier);
		}
		else
		{
			// Penalties skip the multiplier, so -10 removes exactly 10.
			mPoints += inInt;
			mGame.FirePointsAdded(inInt);
		}
		
		mGame.FirePointsChanged(mPoints);

	}
	
	private void OnPointsRequest(ref int inInt)
	{
		inInt = mPoints;
	}
}
