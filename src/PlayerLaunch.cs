/*
 * Carries the player along a launch line. Entering an item named "Launch" freezes the rigidbody
 * and parents the player to a mover built in Awake. The input press sets fuel from launcher power
 * and starts UpdateLaunch, which drives the mover's speed. The mover's end-of-line event returns
 * the player to physics and raises LaunchEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerLaunch : MonoBehaviour
{
	//
	//   Private members
	//

	private const float kLaunchAccel = 20;
	private const float kLaunchDecel = -35.0f;

	private enum State
	{
		kUp,
		kDown,
		kLaunch
	}

	private float mLaunchDistance;
	private float mLaunchStartVel;
	private float mLaunchPower;

	private NoLinePointMover mMover;
	private Player mPlayer;
	private Rigidbody mRigidbody;
	private State mState;
	private Transform mTransform;
	private Vector3 mLaunchVector;

	//
	// Public Members
	//

	public float mBonusLaunchPower = 0.975f;
	public int mBonusLaunchBonusFuel = 50;

	//
	//   Unity callbacks
	//

	void Awake()
	{
		// Cache ourselves for speed
		mRigidbody = rigidbody;
		mTransform = transform;

		// We need some stuff for the launch
		GameObject go = new GameObject("PlayerLaunchMover");

		NoLinePoint linePoint = go.AddComponent<NoLinePoint>();
		mMover = go.AddComponent<NoLinePointMover>();

		mMover.mLinePoint = linePoint;
		mMover.HandleEndOfLine += OnMoverEndOfLine;

		mPlayer = GetComponent<Player>();
		mPlayer.HandleItemEnter += OnItemEnter;
		mPlayer.HandleItemExit += OnItemExit;
	}

	void Start()
	{
		// Cache some dependencies
		Launcher launcher = null;

		Game.sInstance.RequestLauncher(ref launcher);

		launcher.HandlePowerChanged += OnLauncherPowerChanged;
	}

	//
	//   Event responses
	//

	void OnInputDown()
	{
		NoDebug.Log("PlayerLaunch: InputPower " + mLaunchPower);

		mPlayer.FireFireParticles();
		mPlayer.FireRockParticles();

		// Power at or above mBonusLaunchPower counts as perfect: full fuel, mBonusLaunchBonusFuel
		// of bonus and a message. Otherwise fuel is set to the power as a fraction of full.
		if (mLaunchPower >= mBonusLaunchPower)
		{
			mPlayer.FireSetFuel(1.0f);
			mPlayer.FireAddBonusFuel(mBonusLaunchBonusFuel);

			// It was a perfect hit
			Hud hud = null;
			Game.sInstance.RequestHud(ref hud);
			hud.FireShowMessage("Perfect!!!");
		}
		else
		{
			mPlayer.FireSetFuel(mLaunchPower);
		}

		NoSoundManager.sInstance.Play("HitFuel");

		StartCoroutine(UpdateLaunch());

		// Unsubscribed so only the first press per launch counts; OnItemEnter subscribes again on
		// the next launch.
		mPlayer.HandleInputDown -= OnInputDown;

		Game.sInstance.FireCameraShake();
	}

	void OnItemEnter(Item inItem)
	{
		if (inItem.name != "Launch")
		{
			return;
		}

		NoLine line = null;

		inItem.RequestLaunchLine(ref line);
		if (line == null)
		{
			Debug.LogError("You forgot to hookup a launch line dummy!");
		}

		// A VelocityChange of minus the current velocity zeroes it before the body turns
		// kinematic, so no momentum carries into the ride.
		mRigidbody.AddForce(Vector3.zero - mRigidbody.velocity, ForceMode.VelocityChange);
		mRigidbody.isKinematic = true;
		mRigidbody.interpolation = RigidbodyInterpolation.None;

		collider.isTrigger = true;

		mTransform.parent = mMover.transform;
		mTransform.position = mMover.transform.position;

		mMover.mLinePoint.line = line;
		mMover.mRepeat = NoLinePointMover.Repeat.kHold;

		mMover.mLinePoint.Reset();

		StartCoroutine(UpdatePlayerPos());

		// Find the point at which we start going back down
		float y = line.points[0].y;
		mLaunchDistance = 0;

		// Finds the peak: mLaunchDistance becomes the distance of the last point before the first
		// drop in y, and stays 0 if no point drops.
		for (int i = 1; i < line.points.Length; i++)
		{
			if (line.points[i].y < y)
			{
				mLaunchDistance = line.distances[i - 1];
				break;
			}

			y = line.points[i].y;
		}

		// From v² = 2ad with a deceleration of 35, this speed reaches zero exactly at the peak; a
		// peak distance of 10 gives √700 ≈ 26.5.
		mLaunchStartVel = Mathf.Sqrt(-2 * kLaunchDecel * mLaunchDistance);
		mLaunchVector = Vector3.Normalize(line.points[line.points.Length - 1] - line.points[line.points.Length - 2]);

		mPlayer.HandleInputDown += OnInputDown;
		
		// A -100 change clears any bonus fuel within its 0..100 clamp. Free burn keeps fuel from
		// draining on the launcher and is stopped in OnMoverEndOfLine.
		mPlayer.FireAddBonusFuel(-100);
		mPlayer.FireLaunchStart();
		mPlayer.FireFuelFreeBurnStart();
	}

	void OnItemExit(Item inItem)
	{
		if (inItem.name != "Launch")
		{
			return;
		}

		collider.isTrigger = false;
		mPlayer.FireLaunchExit();
	}
	

	void OnLauncherPowerChanged(float inFloat)
	{
		mLaunchPower = inFloat;
		mPlayer.FireSetFuel(inFloat);
	}

	void OnMoverEndOfLine()
	{
		mTransform.parent = null;
		mRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		mMover.mVel = 0;

		mMover.mLinePoint.line = null;

		mState = State.kLaunch;

		mPlayer.FireLaunchEnd();
		mPlayer.FireFuelFreeBurnStop();
	}

	private IEnumerator UpdateLaunch()
	{
		mMover.mVel = mLaunchStartVel;
		mState = State.kUp;

		// In kUp the speed falls by 35 per second until it reaches zero or the mover passes the
		// peak; from 26.5 that takes about 0.76 s. kDown then adds 20 per second. Only
		// OnMoverEndOfLine sets kLaunch to end the loop.
		while (mState != State.kLaunch)
		{
			switch (mState)
			{
			case State.kUp:
				{
					mMover.mVel += kLaunchDecel * Time.deltaTime;

					if (mMover.mVel <= 0 || mMover.mLinePoint.distance >= mLaunchDistance)
					{
						mMover.mVel = 0;
						mState = State.kDown;
					}
				break;
				}
			
			case State.kDown:
				{
					mMover.mVel += kLaunchAccel * Time.deltaTime;
				break;
				}
			}

			yield return null;
		}
	}

	private IEnumerator UpdatePlayerPos()
	{
		yield return null;

		mTransform.position = mMover.transform.position;
	}
}
