/*
 * Acts as the event hub for the camera rig. Sibling components subscribe to its events, and each
 * Fire or Request method invokes the matching event only when it has subscribers. Request methods
 * pass values by ref, so the caller's default comes back unchanged when nobody has subscribed.
 * Fire methods are one-way notifications.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour 
{
	
	public delegate void OnAction();
	/// <summary>
	/// Ref delegates let a subscriber write its answer straight into the caller's variable.
	/// </summary>
	public delegate void OnBoolRequest(ref bool inBool);
	public delegate void OnBoundsChanged(Vector3 inLowerLeft, Vector3 inUpperRight);
	public delegate void OnBoundsRequest(ref Vector2 inLowerLeft, ref Vector2 inUpperRight);
	public delegate void OnFloat(float inFloat);
	public delegate void OnFloatRequest(ref float inFloat);
	public delegate void OnVector3(Vector3 inVector3);
	
	public event OnAction HandleUpdateBounds;
	public event OnBoundsChanged HandleBoundsUpdated;
	public event OnBoundsRequest HandleBoundsRequest;
	public event OnBoolRequest HandleIsZoomMaxedRequest;
	public event OnFloatRequest HandleVerticalOffsetRequest;
	public event OnVector3 HandleOffsetPosition;
	public event OnVector3 HandleUpdatePosition;
	public event OnVector3 HandlePositionUpdated;
	
	
	public GameCamera()
	{
		
	}
	
	public void FireBoundsUpdated(Vector3 inLowerLeft, Vector3 inUpperRight)
	{
		if(HandleBoundsUpdated != null)
		{
			HandleBoundsUpdated(inLowerLeft, inUpperRight);
		}
	}
	
	public void FireOffsetPosition(Vector3 inVector3)
	{
		if(HandleOffsetPosition != null)
		{
			HandleOffsetPosition(inVector3);
		}
	}
	
	public void FirePositionUpdated(Vector3 inPos)
	{
		if(HandlePositionUpdated != null)
		{
			HandlePositionUpdated(inPos);
		}
	}
	
	public void FireUpdateBounds()
	{
		if(HandleUpdateBounds != null)
		{
			HandleUpdateBounds();
		}
	}
	
	public void FireUpdatePosition(Vector3 inPlayerPos)
	{
		if(HandleUpdatePosition != null)
		{
			HandleUpdatePosition(inPlayerPos);
		}
	}
	
	/// <summary>
	/// With several subscribers, each one writes into the same refs in turn, so the last one
	/// subscribed decides the result.
	/// </summary>
	public void RequestBounds(ref Vector2 inLowerLeft, ref Vector2 inUpperRight)
	{
		if(HandleBoundsRequest != null)
		{
			HandleBoundsRequest(ref inLowerLeft, ref inUpperRight);
		}
	}
	
	public void RequestIsZoomMaxed(ref bool inBool)
	{
		if(HandleIsZoomMaxedRequest != null)
		{
			HandleIsZoomMaxedRequest(ref inBool);
		}
	}
	
	public void RequestVerticalOffset(ref float inFloat)
	{
		if(HandleVerticalOffsetRequest != null)
		{
			HandleVerticalOffsetRequest(ref inFloat);
		}
	}
}
