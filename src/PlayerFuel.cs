using UnityEngine;

/// <summary>
/// Owns the fuel amount and decides when fuel runs out; other components learn of it only through
/// fuel on/off and changed events.
/// </summary>
public class PlayerFuel : MonoBehaviour
{
	//
	//   Public Members
	//
	
	public float mFuel = 1.0f;
	public float mBonusFuel;	// Input power bonus

	//
	//   Private
	//

	private const int kFuelMax = 100;

	private bool mIsFreeBurn;
	private bool mIsEmpty;
	private int mFreeBurnCount;
	private Player mPlayer;

	//
	//   Unity callbacks
	//
	
	void Awake()
	{
		// Cache ourselves for speed
		mPlayer = GetComponent<Player>();

		// Hook up to our events
		mPlayer.HandleFuelRequest += OnFuelRequest;
		mPlayer.HandleFuelBurn += OnFuelBurn;
		mPlayer.HandleItemEnter += OnItemEnter;
		mPlayer.HandleItemExit += OnItemExit;
		mPlayer.HandleFuelFreeBurnStart += OnFreeBurnStart;
		mPlayer.HandleFuelFreeBurnStop += OnFreeBurnStop;
		mPlayer.HandleAddFuel += OnAddFuel;
		mPlayer.HandleAddBonusFuel += OnAddBonusFuel;
		mPlayer.HandleSetFuel += OnSetFuel;
	}
	
	void Start()
	{
		// When we start we go into fuel on mode by default, cannot be in free burn upon start
		mPlayer.FireFuelOn();
	}
	
	//
	//   Private methods
	//
	
	private void EmptyCheck()
	{
		// Clamping to zero and firing fuel off only once keeps OnFuelBurn from driving fuel
		// negative, since mIsEmpty stops further burns.
		if (mFuel <= 0.0f)
		{
			mIsEmpty = true;

			mFuel = 0.0f;

			mPlayer.FireFuelOff();
		}
	}
	
	//
	//   Event Responses
	//
	
	void OnAddBonusFuel(float inFloat)
	{
		mBonusFuel += inFloat;
		
		mBonusFuel = Mathf.Clamp(mBonusFuel, 0, kFuelMax);
		
		mPlayer.FireBonusFuelChanged(mBonusFuel);
	}
	
	void OnAddFuel(float inFloat)
	{
		mFuel += inFloat;
		
		// Constrain to max
		mFuel = Mathf.Clamp(mFuel, 0, kFuelMax);
		
		mPlayer.FireFuelChanged(mFuel);
		
		// Turn player back on in case it was off
		if (mIsEmpty)
		{
			mIsEmpty = false;
			mPlayer.FireFuelOn();
		}
	}
	
	void OnFuelBurn(float inRate)
	{
		// Free burn is equal to no fuel burn
		if (mIsEmpty || mIsFreeBurn)
		{
			return;
		}
		
		// Bonus fuel is spent first; any burn beyond what is left is dropped, not carried into
		// mFuel.
		if (mBonusFuel != 0)
		{
			mBonusFuel -= inRate;
			
			if (mBonusFuel < 0)
			{
				mBonusFuel = 0;
			}
			
			mPlayer.FireBonusFuelChanged(mBonusFuel);
		}
		else
		{
			mFuel -= inRate;
			
			EmptyCheck();

			mPlayer.FireFuelChanged(mFuel);
		}
	}
	
	/// <summary>
	/// Counted so overlapping sources (launch, lava, fire power-up) keep free burn on until every
	/// one has stopped.
	/// </summary>
	void OnFreeBurnStart()
	{
		mFreeBurnCount++;
		mIsFreeBurn = true;
	}
	
	void OnFreeBurnStop()
	{
		mFreeBurnCount--;
		// Free burn ends only when every start has been matched by a stop; an extra stop drives
		// the count below zero and it never returns to zero.
		if (mFreeBurnCount == 0)
		{
			mIsFreeBurn = false;
		}
	}
	
	void OnFuelRequest(ref float inFloat)
	{
		inFloat = mFuel;
	}
	
	void OnItemEnter(Item inItem)
	{
		float fuel = 0.0f;
		
		inItem.RequestFuel(ref fuel);
		if (fuel == 0.0f)
		{
			return;
		}
		
		// Refuels before the lava check, so lava both adds fuel and starts free burn.
		OnAddFuel(fuel);
		
		NoSoundManager.sInstance.Play("HitFuel");
		
		// Free buring just lava
		if (inItem.name == "LavaVolume")
		{
			mPlayer.FireRockParticles();
			OnFreeBurnStart();
		}
	}
	
	void OnItemExit(Item inItem)
	{
		// Free buring just lava
		if (inItem.name == "LavaVolume")
		{
			OnFreeBurnStop();
		}
	}
	
	void OnSetFuel(float inFloat)
	{
		// Input is a fraction where 1 means full, so 0.75 gives 75; the lower clamp of 1 keeps a
		// zero-power launch from starting empty.
		mFuel = inFloat * kFuelMax;

		// Constrain to max
		mFuel = Mathf.Clamp(mFuel, 1, kFuelMax);

		// Turn player back on in case it was off
		if (mIsEmpty)
		{
			mIsEmpty = false;
			mPlayer.FireFuelOn();
		}
		
		mPlayer.FireFuelChanged(mFuel);
	}
}
