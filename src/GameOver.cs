/*
 * Waits mDelay seconds after the player brakes, then raises game over through the Game component.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour 
{
	public float mDelay = 3;
	
	public GameOver()
	{		
	}
	
	void Start()
	{
		Player player = null;
		Game game = GetComponent<Game>();
		game.RequestPlayer(ref player);
		player.HandleBrake += OnBrake;
	}
	
	private void OnBrake()
	{
		// Each brake starts its own coroutine, so repeated brakes each fire game over once their
		// delay ends.
		StartCoroutine(DelayGameOver());
	}
	
	private IEnumerator DelayGameOver()
	{
		yield return new WaitForSeconds(mDelay);
		GetComponent<Game>().FireGameOver();
	}
}
