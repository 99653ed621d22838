/*
 * Shows the child Sprite only while the HUD is paused. It is hidden at wake-up and then follows
 * the HUD pause start and end events.
 */
using UnityEngine;

public class HudGreeting : MonoBehaviour
{
	private GameObject mSprite;
	
	public HudGreeting()
	{
	}
	
	void Awake()
	{
		Hud hud = transform.Find("/Hud").GetComponent<Hud>();
		hud.HandlePauseStart += OnPauseStart;
		hud.HandlePauseEnd += OnPauseEnd;
		
		mSprite = transform.FindChild("Sprite").gameObject;
		mSprite.SetActive(false);
	}
	
	private void OnPauseEnd()
	{
		mSprite.SetActive(false);
	}
	
	private void OnPauseStart()
	{
		mSprite.SetActive(true);
	}
}
