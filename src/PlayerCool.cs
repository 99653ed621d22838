using UnityEngine;

/// <summary>
/// Tracks two separate water states, trigger volumes and the ocean height line, so leaving one
/// never clears the other, and burns fuel while in either.
/// </summary>
public class PlayerCool : MonoBehaviour
{
	//
	//   Private Members
	//
	
	private bool mIsInWater;
	private bool mIsInOcean;
	private float mRadius;
	private Player mPlayer;
	private Transform mTransform;
	
	//
	//   Public Members
	//
	
	public float mRate = 1.0f;
	
	//
	//   Unity callbacks
	//
	
	void Awake()
	{
		// Cache ourselves for speed
		mPlayer = GetComponent<Player>();
		mTransform = transform;
		mRadius = GetComponent<SphereCollider>().radius;

		// Hook up to our events
		mPlayer.HandleItemEnter += OnItemEnter;
		mPlayer.HandleItemExit += OnItemExit;
		mPlayer.HandlePositionChanged += OnPositionChanged;
		mPlayer.HandleIsInWaterRequest += OnIsInWaterRequest;
	}
	
	//
	//   Event Responses
	//
	
	void OnIsInWaterRequest(ref bool inBool)
	{
		if (mIsInOcean || mIsInWater)
		{
			inBool = true;
		}
		else
		{
			inBool = false;
		}
	}
	
	/// <summary>
	/// Only fires the exit event if an enter was seen, so unmatched exits from other items stay
	/// silent.
	/// </summary>
	void OnItemExit(Item inItem)
	{
		if (mIsInWater && inItem.name == "WaterVolume")
		{
			mPlayer.FireWaterExit();
			mIsInWater = false;
		}
	}
	
	void OnItemEnter(Item inItem)
	{
		if (inItem.name == "WaterVolume" && !mIsInWater)
		{
			mIsInWater = true;
			mPlayer.FireWaterEnter();
		}
	}
	
	// Look at my y position, if it gets below a certain value, then
	// treat it as the ocean, if it goes above we are out of the ocean
	void OnPositionChanged(Vector3 inVector3)
	{
		// Below height 6 counts as ocean; the enter event and sound fire only on the first frame
		// below it, not every frame.
		if (mTransform.position.y < Ocean.kSurface)
		{
			if (!mIsInOcean)
			{
				mPlayer.FireWaterEnter();
				NoSoundManager.sInstance.Play("HitWater");
			}
			
			mIsInOcean = true;
		}
		else if (mIsInOcean)
		{
			mPlayer.FireWaterExit();
			mIsInOcean = false;
		}
	}
	
	void Update()
	{
		if (mIsInWater || mIsInOcean)
		{
			// Scaled by frame time so mRate is fuel per second; this stacks with the normal thrust
			// burn.
			mPlayer.FireFuelBurn(mRate * Time.deltaTime);
		}
	}
}
