/*
 * Drives the player's motion after launch by setting rigidbody velocities directly each
 * FixedUpdate, after a downward ray finds the ground. With fuel on, landing picks a bounce from
 * the slope and steps an index through kXVelocities, whose entry sets forward speed, and input
 * down requests a dive. With fuel off, the player only glides and slows in water. Once forward
 * speed drops to 0.5 or less, the run ends and the best speed is saved to the "HighSpeed" stat.
 * Events only set flags that the next physics step applies.
 */
using UnityEngine;

public class PlayerPhysics : MonoBehaviour
{
	//
	//   Private Members
	//
	
	private const float kFuelOnAttackVelocity = -125.0f;
	private const float kFuelOffAttackVelocity = -50.0f;
	private const float kMinYBounceForwardVel = 20.0f;
	private const float kMaxYBounceForwardVel = 30.0f;
	private const float kMaxYBounceUpVel = 60.0f;
	private const float kBounceUpDragHeight = 30.0f;
	private const float kLaunchSteps = 5.0f;
	private const float kWaterDrag = 0.975f;
	private const float kBounceForwardPitchMin = 0.75f;
	private const float kBounceForwardPitchMax = 1.75f;

	/// <summary>
	/// Forward speeds in ascending order; mXVelIndex selects the current one, and the first and
	/// last entries bound the normalized speed used for bounce pitch, bounce height and speed
	/// percentage.
	/// </summary>
	private static readonly float[] kXVelocities = { 30.0f, 30.5f, 31.0f, 31.5f, 32.0f, 32.5f, 33.0f, 33.5f, 34.0f, 34.5f, 35.0f,
		36.0f, 37.0f, 38.0f, 39.0f, 40.0f, 41.0f, 42.0f, 43.0f, 44.0f, 45.0f, 46.0f, 47.0f, 48.0f, 49.0f, 50.0f,
		55.0f, 60.0f, 65.0f, 70.0f, 75.0f, 80.0f, 81.0f, 82.0f, 83.0f, 84.0f, 85.0f, 86.0f, 87.0f, 88.0f, 89.0f,
		90.0f, 91.0f, 92.0f, 93.0f, 94.0f, 95.0f, 96.0f, 97.0f, 98.0f, 99.0f, 100.0f, 100.25f, 100.5f, 100.75f, 101.0f, 101.25f, 102.0f,
		102.5f, 102.75f, 103.0f, 103.25f, 103.5f, 103.75f, 104.0f, 104.25f, 104.5f, 104.75f, 105.0f, 105.25f,
		105.5f, 105.75f, 106.0f, 106.25f, 106.5f, 106.75f, 107.0f, 107.25f, 107.5f, 107.75f, 108.0f, 108.25f,
		108.5f, 108.75f, 109.0f, 109.25f, 109.5f, 109.75f, 110.25f, 110.5f, 110.75f, 111.0f, 111.25f, 111.5f,
		111.75f, 112.0f, 112.25f, 112.5f, 112.75f, 113.0f, 113.25f, 113.5f, 113.75f, 114.0f, 114.25f, 114.5f,
		114.75f, 115.0f };   // Max speed for heatdamage reward

	private bool mIsInWater;
	private bool mIsFuelOn;
	private bool mIsAttackRequested;
    private bool mIsBounceForwardRequested;
    private bool mIsBounceUpRequested;

	private float mRadius;
	private float mXVel;
    private float mMaxXVelocity; // Max speed for heatdamage reward

	private int mXVelIndex;
	private int mGroundLayer;
	private Ray mRay;
	private Rigidbody mRigidbody;
	private Transform mTransform;
	private Vector3 mGroundHitPoint;
	private Vector3 mGroundUp;
	private Vector3 mGroundRight;
	private Vector3 mOrigin;
	
	//
	//   Unity callbacks
	//
	
	void Awake()
	{
		// Cache ourselves for speed
		mRigidbody = rigidbody;
		mRadius = GetComponent<SphereCollider>().radius;
		mGroundLayer = 1 << LayerMask.NameToLayer("Ground");
		mTransform = transform;
		mRay = new Ray(mTransform.position, Vector3.down);
		mXVelIndex = 0;
		mXVel = kXVelocities[mXVelIndex];
		
		// Hook up to events
		Player player = GetComponent<Player>();
		
		player.HandleGroundUpRequest += OnGroundUpRequest;
		player.HandleLaunchEnd += OnLaunchEnd;
		player.HandleFuelOn += OnFuelOn;
		player.HandleFuelOff += OnFuelOff;
		player.HandleWaterEnter += OnWaterEnter;
		player.HandleWaterExit += OnWaterExit;
		player.HandleBounce += OnBounce;
		player.HandleItemEnter += OnItemEnter;
		player.HandleIsOnGroundRequest += OnIsOnGroundRequest;
		player.HandleSpeedPercentageRequest += OnSpeedPercentageRequest;
		
		// Stays off until OnLaunchEnd enables it, so no corrections run while the launch mover
		// carries the player.
		enabled = false;
	}
	
	void FixedUpdate()
	{
		// Always clamp height
		if (mRigidbody.velocity.y > kMaxYBounceUpVel)
		{
			// Upward speed above 60 is cut back to 60, but only above a height of 30.
			if (mTransform.position.y > kBounceUpDragHeight)
			{
				mRigidbody.AddForce(0, kMaxYBounceUpVel - mRigidbody.velocity.y, 0, ForceMode.VelocityChange);
			}
		}
		
		if (mIsFuelOn)
		{
			UpdateRay();
			
			// Determine if we are in the air or on the ground
			if (mTransform.position.y < mGroundHitPoint.y + mRadius)
			{
				mTransform.Translate(0, mGroundHitPoint.y + mRadius - mTransform.position.y, 0);
				
				// UpdateRay has already turned normals with |x| over 0.8 into straight up. So only
				// normal x between 0.5 and 0.8 counts as a slope here; steeper ground is treated
				// as flat.
				if (mGroundUp.x < -0.5f)
				{
					// Left, slope into us
					mIsBounceUpRequested = true;
					mXVelIndex++;
					if (mXVelIndex >= kXVelocities.Length)
					{
						mXVelIndex = kXVelocities.Length - 1;
					}
					mXVel = kXVelocities[mXVelIndex];

					GetComponent<Player>().FireRockParticles();
				}
				else if (mGroundUp.x > 0.5f)
				{
					// Right, slope away from us
					mIsBounceForwardRequested = true;
					
					GetComponent<Player>().FireFireParticles();
				}
				else
				{
					// Mush!
					mIsBounceForwardRequested = true;
					
					if (mIsInWater)
					{
						// Landing flat in water steps the speed down one entry, clamped at zero;
						// on land it steps up, clamped at the last entry.
						mXVelIndex--;
						if (mXVelIndex < 0)
						{
							mXVelIndex = 0;
						}
						mXVel = kXVelocities[mXVelIndex];
						
						GetComponent<Player>().FireRockParticles();
					}
					else
					{
						mXVelIndex++;
						if (mXVelIndex >= kXVelocities.Length)
						{
							mXVelIndex = kXVelocities.Length - 1;
						}
						mXVel = kXVelocities[mXVelIndex];
						
						GetComponent<Player>().FireFireParticles();
					}
				}
			}
			
			if (mIsAttackRequested)
			{
				mRigidbody.AddForce(0, kFuelOnAttackVelocity - mRigidbody.velocity.y, 0, ForceMode.VelocityChange);
			}
			else if (mIsBounceForwardRequested)
			{
				// Determine how much player will accelerate off ramp
				float t = (mXVel - kXVelocities[0]) / (kXVelocities[kXVelocities.Length - 1] - kXVelocities[0]);
				// t is how far mXVel sits between the table's first and last entries; for 70, t =
				// 40/85 ≈ 0.47, pitch ≈ 1.22 and yVel ≈ 24.7.
				float pitch = Mathf.Lerp(kBounceForwardPitchMin, kBounceForwardPitchMax, t);
				float yVel = Mathf.Lerp(kMinYBounceForwardVel, kMaxYBounceForwardVel, t);
				
				NoSoundManager.sInstance.Play("BounceForward", pitch);
				
				// Only raises vertical speed, so a body already rising faster keeps its speed.
				if (mRigidbody.velocity.y < yVel)
				{
					mRigidbody.AddForce(0, yVel - mRigidbody.velocity.y, 0, ForceMode.VelocityChange);
				}
			}
			else if (mIsBounceUpRequested)
			{
				NoSoundManager.sInstance.Play("BounceUp");
				
				// Vertical speed is set equal to the forward speed, so higher speed steps bounce
				// higher.
				mRigidbody.AddForce(0, mXVel - mRigidbody.velocity.y, 0, ForceMode.VelocityChange);
				
				Game.sInstance.FireCameraShake();
			}
			
			// Cleared every fuel-on step, so each request acts for one FixedUpdate only, and a
			// dive wins when several are set.
			mIsAttackRequested = false;
			mIsBounceForwardRequested = false;
			mIsBounceUpRequested = false;

			if (mRigidbody.velocity.x != mXVel)
			{
				mRigidbody.AddForce(mXVel - mRigidbody.velocity.x, 0, 0, ForceMode.VelocityChange);
			}
			
            // Max speed for heatdamage reward
            if ( kXVelocities[ mXVelIndex ] > mMaxXVelocity )
            {
                mMaxXVelocity = kXVelocities[ mXVelIndex ];
            }
		}
		else
		{
			UpdateRay();
			
			// Determine if we are in the air or on the ground
			if (mTransform.position.y < mGroundHitPoint.y)
			{
				// Without fuel, the snap waits until the center sinks below the ground point, then
				// lifts it to one radius above.
				mTransform.Translate(0, mGroundHitPoint.y + mRadius - mTransform.position.y, 0);
			}
			
			if (mIsAttackRequested)
			{
				mRigidbody.AddForce(0, kFuelOffAttackVelocity - mRigidbody.velocity.y, 0, ForceMode.VelocityChange);
				mIsAttackRequested = false;
			}
			
			if (mIsInWater)
			{
				// Scales forward speed by 0.975 each physics step; 40 becomes 39.
				mRigidbody.AddForce(mRigidbody.velocity.x * kWaterDrag - mRigidbody.velocity.x, 0, 0, ForceMode.VelocityChange);
			}
			
			// Check for game over
			if (mRigidbody.velocity.x <= 0.5f)
			{
				// Brake is raised, the body frozen and this component disabled, so this end-of-run
				// block runs once.
				GetComponent<Player>().FireBrake();
				
				mRigidbody.isKinematic = true;
				enabled = false;
				
				NoSoundManager.sInstance.Play("OutOfFuel");
				
                // Max speed for heatdamage reward
                Stats theStats = null;
                Game.sInstance.RequestStats( ref theStats );

                NoStatInt hiSpeed = null;
                theStats.RequestIntStat( "HighSpeed", ref hiSpeed );

                // The best speed is truncated to int, and the stat is only ever raised.
                if ( (int)mMaxXVelocity > hiSpeed.value )
                {
                    hiSpeed.SetStat( (int)mMaxXVelocity );
                }
			}
		}
	} 

	void OnBounce()
	{
		mIsBounceForwardRequested = true;
	}
	
	void OnDrawGizmos()
	{
		Vector3 rayLength = new Vector3(0, 100, 0);
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(mRay.origin, mRay.origin - rayLength);
		Gizmos.DrawWireSphere(mGroundHitPoint, 0.1f);
		
		Gizmos.color = Color.green;
		Gizmos.DrawLine(mGroundHitPoint, mGroundHitPoint + mGroundUp);
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(mGroundHitPoint, mGroundHitPoint + mGroundRight);
	}
	
	//
	//   Event Responses
	//

	void OnFuelOff()
	{
		mIsFuelOn = false;
		
		gameObject.layer = LayerMask.NameToLayer("PlayerOff");
	}
	
	void OnFuelOn()
	{
		// Find out where we are in the speed list
		mXVelIndex = kXVelocities.Length - 1;
		mXVel = kXVelocities[mXVelIndex];
		
		// Picks the first entry above the current forward speed, or keeps the last if none is;
		// 47.5 gives index 23 (48.0).
		for (int i = 0; i < kXVelocities.Length; i++)
		{
			if (mRigidbody.velocity.x < kXVelocities[i])
			{
				mXVelIndex = i;
				mXVel = kXVelocities[i];
				break;
			}
		}
		
		mIsFuelOn = true;
		
		gameObject.layer = LayerMask.NameToLayer("Player");

		Game.sInstance.FireCameraShake();
	}
	
	void OnGroundUpRequest(ref Vector3 inVector3)
	{
		inVector3 = mGroundUp;
	}
	
	void OnIsOnGroundRequest(ref bool inBool)
	{
		// On the ground means within 1.5 radii above the hit point; otherwise the caller's value
		// is left unchanged, so callers must start from false.
		if (mTransform.position.y < mGroundHitPoint.y + mRadius * 1.5f)
		{
			inBool = true;
		}
	}
	
	void OnItemEnter(Item inItem)
	{
		bool isBounce = false;
		
		inItem.RequestIsBounce(ref isBounce);
		
		if (isBounce)
		{
			Vector3 pos = mTransform.position;
			
			if (pos.y < Ocean.kSurface && mIsFuelOn)
			{
				pos.y = Ocean.kSurface;
				mTransform.position = pos;
			}

			OnBounce();
		}
	}

	void OnInputDown()
	{
		mIsAttackRequested = true;
	}

	void OnLaunchEnd()
	{
		enabled = true;
		mRigidbody.isKinematic = false;
		GetComponent<Player>().HandleInputDown += OnInputDown;
		
		// Determine our bounce up index based on launcher power - fun way...
		Launcher launcher = null;
		float power = 0.0f;
		
		Game.sInstance.RequestLauncher(ref launcher);
		launcher.RequestPower(ref power);
		
		// Launch power picks an early entry: power 0.6 gives index 3 (31.5) and power 1 gives
		// index 5 (32.5).
		mXVelIndex = (int)(kLaunchSteps * power);
		mXVel = kXVelocities[mXVelIndex];
		
		mIsBounceForwardRequested = true;
	}

	void OnSpeedPercentageRequest(ref float inFloat)
	{
		// Gives 1.0 at the first entry and 2.0 at the last.
		inFloat = 1.0f + (kXVelocities[mXVelIndex] - kXVelocities[0]) / (kXVelocities[kXVelocities.Length - 1] - kXVelocities[0]);
	}

	void OnWaterExit()
	{
		mIsInWater = false;
	}

	void OnWaterEnter()
	{
		mIsInWater = true;
	}

	private void UpdateRay()
	{
		mOrigin = mTransform.position;
		// The ray starts at height 50 and reaches 100 down, so ground between 50 and -50 is found;
		// on a miss the previous hit values stay.
		mOrigin.y = 50;
		mRay.origin = mOrigin;

		RaycastHit hit;
		if (Physics.Raycast(mRay, out hit, 100.0f, mGroundLayer))
		{
			mGroundHitPoint = hit.point;
			mGroundUp = hit.normal;

			// Constrain ground up to avoid wierd physics
			if (mGroundUp.x < -.8f)
			{
				mGroundUp = Vector3.up;
			}
			else if (mGroundUp.x > 0.8f)
			{
				mGroundUp = Vector3.up;
			}

			mGroundRight = Vector3.Cross(hit.normal, Vector3.forward);
		}
	}


}
