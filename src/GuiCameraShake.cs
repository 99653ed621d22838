/*
 * Shakes this object around the local position it had at Start, using a bounce curve over
 * mShakeTime seconds. The shake is triggered by Game's GUI shake event.
 */
using UnityEngine;
using System.Collections;

public class GuiCameraShake : MonoBehaviour 
{
	[SerializeField]private float mShakeTime = 1.0f;
	[SerializeField]private Vector2 mTravel;
	
	private bool mIsShaking;
	private float mElapsedTime;
	private Transform mTransform;
	private Vector3 mStartPos;
	
	public GuiCameraShake()
	{
		
	}
	
	void Start()
	{
		Game.sInstance.HandleGuiCameraShake += OnGuiCameraShake;
		// The start position is captured once, so any later move of this object is overwritten
		// when a shake ends.
		mStartPos = transform.localPosition;
		mTransform = transform;
	}
	
	private void OnGuiCameraShake()
	{
		// A new shake while one is running restarts the timer instead of stacking coroutines.
		if(mIsShaking)
		{
			mElapsedTime = 0;
		}
		else
		{
			StartCoroutine(UpdateShake());
		}
	}

	private IEnumerator UpdateShake()
	{
		mElapsedTime = 0;
		mIsShaking = true;
		Vector3 pos = mStartPos;
		while (mElapsedTime < mShakeTime)
		{
			mElapsedTime += Time.deltaTime;
			float t = mElapsedTime/mShakeTime;
			
			pos.x = mStartPos.x + Mathfx.Bounce(t) * mTravel.x;
			pos.y = mStartPos.y + Mathfx.Bounce(t) * mTravel.y;
			mTransform.localPosition = pos;
			yield return null;
		}
		
		mIsShaking = false;
		pos = mStartPos;

		// Restores the start position.
		mTransform.localPosition = pos;
	}

}
