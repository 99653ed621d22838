using UnityEngine;

public class GameCameraZoom : MonoBehaviour 
{
	//Horizontal Ortho Size Constraint
	public NoRange mZoomSizeRange = new NoRange(5, 10);
	
	public float mZoomInLag = 1.0f;
	
	private Camera mCamera;
	private NoRange mZoomHeightRange; //Done in world space
	private float mFloor;
	private GameCamera mGameCamera;
	
	public GameCameraZoom()
	{
		
	}
	
	void Awake()
	{
		mCamera = transform.FindChild("Camera").camera;
		
		//In case we modify in the editor.
		mZoomSizeRange.min = mZoomSizeRange.min * 0.5f / mCamera.aspect;
		mZoomSizeRange.max = mZoomSizeRange.max * 0.5f / mCamera.aspect;
		
		mGameCamera = GetComponent<GameCamera>();
		mGameCamera.HandleIsZoomMaxedRequest += OnIsZoomMaxedRequest;
	}
	
	void Start()
	{
		float verticalOffset = 0f;
		mGameCamera.RequestVerticalOffset(ref verticalOffset);
		
		//Determine the zoom ranges
		mZoomHeightRange = new NoRange();
		// Heights are scaled by one plus the vertical offset, matching the threshold in
		// GameCameraPosition.
		mZoomHeightRange.min = mZoomSizeRange.min + mZoomSizeRange.min * verticalOffset;
		mZoomHeightRange.max = mZoomSizeRange.max + mZoomSizeRange.max * verticalOffset;
		
		Player player = null;
		Game.sInstance.RequestPlayer(ref player);
		player.HandlePositionChanged += OnPlayerPositionChanged;
	}
	
	private void OnIsZoomMaxedRequest(ref bool inBool)
	{
		//If the camer is max zoom, this will return true, so then the camera will
		//update the position and go up along Y
		if(mCamera.orthographicSize == mZoomSizeRange.max)
		{
			inBool = true;
		}
		else
		{
			inBool = false;
		}
	}
	
	private void OnPlayerPositionChanged(Vector3 inPlayerPos)
	{
		// Range distance must be non-zero or t becomes infinite or NaN.
		float t = (inPlayerPos.y - mZoomHeightRange.min) / mZoomHeightRange.distance;
		float curOrtho = mCamera.orthographicSize;
		float newOrtho = 0;
		float lagT = 0;
		
		t = Mathf.Clamp(t, 0, 1);
		newOrtho = Mathf.Lerp(mZoomSizeRange.min, mZoomSizeRange.max, t);
		
		if(newOrtho < curOrtho)
		{
			// Zooming in lags: with lag 1 and 0.02 s per frame, 98 percent of the gap remains.
			lagT = 1 - mZoomInLag * Time.deltaTime;
			lagT = Mathf.Clamp(lagT, 0, 1);
			newOrtho += (curOrtho - newOrtho) * lagT;
		}
		
		mCamera.orthographicSize = newOrtho; 
		// Zoom is set before the position update, which reads the new size.
		mGameCamera.FireUpdatePosition(inPlayerPos);
	}
}
