/*
 * Computes the world rectangle seen by the child orthographic camera, centred on this object's
 * position. It either raises it through the GameCamera bounds-updated event or writes it into a
 * caller's refs. The half-height is the orthographic size, and the half-width is that size times
 * the aspect ratio.
 */
using UnityEngine;

public class GameCameraBounds : MonoBehaviour 
{
	private Camera mCamera;
	private GameCamera mGameCamera;
	private Transform mTransform;
	
	public GameCameraBounds()
	{
		
	}

	void Awake()
	{
		mGameCamera = GetComponent<GameCamera>();
		mGameCamera.HandleBoundsRequest += OnBoundsRequest;
		mGameCamera.HandleUpdateBounds += OnUpdateBounds;
		mCamera = transform.FindChild("Camera").camera;
		mTransform = transform;
	}
	
	private void OnUpdateBounds()
	{
		Vector3 lowerLeft = Vector3.zero;
		Vector3 upperRight = Vector3.zero;
		
		// For example, position x 10, orthographic size 5 and aspect 1.6 give a half-width of 8,
		// so the edges fall at 2 and 18.
		lowerLeft.x = mTransform.position.x - mCamera.orthographicSize * mCamera.aspect;
		lowerLeft.y = mTransform.position.y - mCamera.orthographicSize;
		
		upperRight.x = mTransform.position.x + mCamera.orthographicSize * mCamera.aspect;
		upperRight.y = mTransform.position.y + mCamera.orthographicSize;
		
		mGameCamera.FireBoundsUpdated(lowerLeft, upperRight);
	}
	
	/// <summary>
	/// Uses the same arithmetic as OnUpdateBounds, but answers synchronously into 2D refs; the
	/// child camera's local shake offset is not included.
	/// </summary>
	private void OnBoundsRequest(ref Vector2 inLowerLeft, ref Vector2 inUpperRight)
	{
		inLowerLeft.x = mTransform.position.x - mCamera.orthographicSize * mCamera.aspect;
		inLowerLeft.y = mTransform.position.y - mCamera.orthographicSize;
		
		inUpperRight.x = mTransform.position.x + mCamera.orthographicSize * mCamera.aspect;
		inUpperRight.y = mTransform.position.y + mCamera.orthographicSize;
	}
	

}
