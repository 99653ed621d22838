/*
 * Acts as the event hub for the HUD, covering pause start, pause end and show-message. Each event
 * is invoked only when it has subscribers.
 */
using UnityEngine;

public class Hud : MonoBehaviour 
{
	public delegate void OnAction();
	public delegate void OnString(string inString);
	
	public event OnAction HandlePauseStart;
	public event OnAction HandlePauseEnd;
	public event OnString HandleShowMessage;
	
	public Hud()
	{
	
	}
	
	public void FirePauseStart()
	{
		if(HandlePauseStart != null)
		{
			HandlePauseStart();
		}
	}
	
	public void FirePauseEnd()
	{
		if(HandlePauseEnd != null)
		{
			HandlePauseEnd();
		}
	}
	
	/// <summary>
	/// The message text is passed unchanged to every subscriber.
	/// </summary>
	public void FireShowMessage(string inMessage)
	{
		if(HandleShowMessage != null)
		{
			HandleShowMessage(inMessage);
		}
	}
}
