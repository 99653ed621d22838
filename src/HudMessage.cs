/*
 * Shows short text in the child text mesh for about mDisplayTime seconds. The text comes either
 * from the HUD show-message event or from points added in the game, formatted with a sign.
 */
using UnityEngine;
using System.Collections;

public class HudMessage : MonoBehaviour 
{
	public float mDisplayTime = 1;
	private float mT;
	
	private tk2dTextMesh mTextMesh;
	
	public HudMessage()
	{
		
	}
		
		
	void Awake()
	{
		Hud hud = transform.Find("/Hud").GetComponent<Hud>();
		hud.HandleShowMessage += OnShowMessage;
		
		mTextMesh = transform.FindChild("Text").GetComponent<tk2dTextMesh>();
		
		mTextMesh.text = string.Empty;
		mTextMesh.Commit();
		mTextMesh.gameObject.SetActive(false);
	}
	
	void Start()
	{
		Game.sInstance.HandlePointsAdded += OnPoints;
	}
	
	private void OnPoints(int inInt)
	{
		if(inInt > 0)
		{
			// Positive amounts get an explicit plus sign, negatives already carry a minus, and
			// zero shows nothing.
			OnShowMessage("+" + inInt);
		}
		else if(inInt < 0)
		{
			OnShowMessage(inInt.ToString());
		}
	}
	
	private void OnShowMessage(string inString)
	{
		mTextMesh.text = inString;
		mTextMesh.Commit();
		mTextMesh.gameObject.SetActive(true);
		// mT is zero only when no display coroutine is running, so a message during one replaces
		// the text without extending the time.
		if(mT == 0)
		{
			StartCoroutine(UpdateDisplay());
		}
	}
	
	private IEnumerator UpdateDisplay()
	{
		//Display time is how long show the message for
		while(mT < mDisplayTime)
		{
			mT += Time.deltaTime;
			yield return null;
		}
		
		// Resetting mT lets the next message start a fresh coroutine.
		mT = 0;
		mTextMesh.gameObject.SetActive(false);
	}
}
