using UnityEngine;


public class GameCameraPosition : MonoBehaviour 
{
	public float mHorizontalOffset = 0.0f; //This is divided by aspect ratio
	public float mVerticalOffset = 0.75f; //This is divided by orthographic size
	
	private Camera mCamera;
	private GameCamera mGameCamera;
	private Transform mTransform;
	private Vector3 mPos;
	private Vector3 mOffset;
	
	public GameCameraPosition()
	{
		
	}
	
	void Awake()	
	{
		mTransform = transform;
		mCamera = transform.FindChild("Camera").camera;
		mGameCamera = GetComponent<GameCamera>();
		mGameCamera.HandleUpdatePosition += UpdatePos;
		mGameCamera.HandleVerticalOffsetRequest += OnVerticalOffsetRequest;
		mGameCamera.HandleOffsetPosition += OnOffsetPosition;
	}
	
	private void OnOffsetPosition(Vector3 inVector3)
	{
		mOffset = inVector3;
	}


	private void OnVerticalOffsetRequest(ref float inFloat)
	{
		inFloat = mVerticalOffset;
	}

	private void UpdatePos(Vector3 inVector3)
	{
		bool isZoomMaxed = false;
		// Keep the last x so the camera can be held from moving back.
		float x = mPos.x;
		// Half the visible width, used to scale mHorizontalOffset.
		float horizontalOffset = mCamera.orthographicSize * mCamera.aspect;
		mPos =  mTransform.position;
		
		mGameCamera.RequestIsZoomMaxed(ref isZoomMaxed);
		
		mPos.x = inVector3.x + horizontalOffset * mHorizontalOffset;
		
		if(mPos.x < x)
		{
			//Don't let the camera track backwards
			mPos.x = x;
		}
	
		if(isZoomMaxed)
		{
			//Get the position of the player and compare it to the camera height
			if(inVector3.y <= mCamera.orthographicSize + mCamera.orthographicSize * mVerticalOffset)
			{
				//The player is in the lower begining zoom.
				mPos.y = mCamera.orthographicSize;
			}
			else
			{
				mPos.y =  inVector3.y - mVerticalOffset * mCamera.orthographicSize;
			}
		}
		else
		{
			// Not at max zoom, the camera sits so its bottom edge is at y 0.
			mPos.y = mCamera.orthographicSize;
		}
		
		// The external offset is added after clamping, so it is not stored in mPos.
		mTransform.position = mPos + mOffset;
		
		// Bounds are refreshed only after the final position is set.
		mGameCamera.FireUpdateBounds();
		mGameCamera.FirePositionUpdated(mTransform.position);
	}
}
