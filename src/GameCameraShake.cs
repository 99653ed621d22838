/*
 * Shakes the child camera by setting its local position from a bounce curve over mShakeTime
 * seconds whenever Game raises a camera shake. When the shake ends, it snaps the camera back to
 * the local origin.
 */
using UnityEngine;
using System.Collections;

public class GameCameraShake : MonoBehaviour 
{
	[SerializeField]private float mShakeTime = 1.0f;
	[SerializeField]private Vector2 mTravel;
	
	private bool mIsShaking;
	private float mElapsedTime;
	private Transform mCameraTransform;

	
	public GameCameraShake()
	{
		
	}
	
	void Start()
	{
		Game.sInstance.HandleCameraShake += OnCameraShake;
		mCameraTransform = transform.FindChild("Camera");
	}
	
	private void OnCameraShake()
	{
		// A shake that arrives during an active one restarts the running coroutine's timer instead
		// of starting a second coroutine.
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
		Vector3 localPos = new Vector3();
		
		while (mElapsedTime < mShakeTime)
		{
			mElapsedTime += Time.deltaTime;
			float t = mElapsedTime/mShakeTime;
			
			localPos.x = Mathfx.Bounce(t) * mTravel.x;
			localPos.y = Mathfx.Bounce(t) * mTravel.y;
			mCameraTransform.localPosition = localPos;
			yield return null;
		}
		
		mIsShaking = false;
		
		// The camera is reset to zero rather than to a stored position, so any earlier local
		// offset on the camera child is lost.
		localPos.x = 0;
		localPos.y = 0;
		mCameraTransform.localPosition = localPos;
	}

}
