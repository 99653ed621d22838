/*
 * Shows one of eight child renderers, named x2 to x9, matching the current points multiplier. It
 * hides them all during pause and after game over, and restores the current one when pause ends.
 */
using UnityEngine;

public class HudMultiplier : MonoBehaviour 
{
	private Renderer[] mRenderers;
	/// <summary>
	/// A value of -1 means no multiplier has been recorded yet, so pause end leaves everything
	/// hidden.
	/// </summary>
	private int mMultiplierIndex = -1;
	
	public HudMultiplier()
	{
	}
	
	void Awake()
	{
		mRenderers = new Renderer[8];
		for(int i = 0; i < mRenderers.Length; i++)
		{
			// Index i maps to child x(i+2), so index 0 is x2 and index 7 is x9.
			mRenderers[i] = transform.FindChild("x" + (i + 2)).renderer;
			mRenderers[i].enabled = false;
		}
	}
	
	void Start()
	{
		Game.sInstance.HandleMultiplierChanged += OnMultiplierChanged;
		Game.sInstance.HandleGameOver += OnGameOver;
		
		Hud hud = null;
		Game.sInstance.RequestHud(ref hud);
		hud.HandlePauseStart += OnPauseStart;
		hud.HandlePauseEnd += OnPauseEnd;
	}
	
	private void OnGameOver()
	{
		// mMultiplierIndex is kept here, so a later pause end shows the stored multiplier again.
		for(int i = 0; i < mRenderers.Length; i++)
		{
			mRenderers[i].enabled = false;
		}
	}
	
	private void OnPauseEnd()
	{
		if(mMultiplierIndex == -1)
		{
			return;
		}
		
		for(int i = 0; i < mRenderers.Length; i++)
		{
			if(i == mMultiplierIndex)
			{
				mRenderers[i].enabled = true;
			}
			else
			{
				mRenderers[i].enabled = false;
			}
		}
	}
	
	private void OnPauseStart()
	{
		//Turn off all renderers.
		for(int i = 0; i < mRenderers.Length; i++)
		{
				mRenderers[i].enabled = false;
		}
	}
	
	private void OnMultiplierChanged(int inInt)
	{
		//Sets points mult to 0
		inInt -= 2;
		// Multiplier 9 gives index 7, the last renderer; a multiplier of 10 or more is ignored and
		// keeps the current display.
		if(inInt >= mRenderers.Length)
		{
			return;
		}
		
		// A multiplier of 1 gives -1 here, so the loop below hides every renderer.
		mMultiplierIndex = inInt; 
		
		for(int i = 0; i < mRenderers.Length; i++)
		{
			if(i == mMultiplierIndex)
			{
				mRenderers[i].enabled = true;
			}
			else
			{
				mRenderers[i].enabled = false;
			}
		}
	}
}
