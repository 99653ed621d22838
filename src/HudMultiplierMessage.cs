using UnityEngine;
using System.Collections;

public class HudMultiplierMessage : MonoBehaviour 
{
	public float mDelay = 1.0f;
	
	public HudMultiplierMessage()
	{
	}
	
	void Awake()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
	
	void Start()
	{
		Game.sInstance.HandleMultiplierChanged += OnMultiplierChanged;
	}
	
	private void OnMultiplierChanged(int inInt)
	{
		// Each change restarts the delay, so the message stays for its full time after the latest.
		StopAllCoroutines();
		StartCoroutine(TurnOff());
		NoSoundManager.sInstance.Play("Multiplier");
	}
	
	private IEnumerator TurnOff()
	{
		transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(mDelay);
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
