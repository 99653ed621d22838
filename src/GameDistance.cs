/*
 * Tracks how far the player has moved along x since the game started, truncated to whole units. It
 * answers distance requests with that value and raises a change event only when the whole number
 * changes.
 */
using UnityEngine;

public class GameDistance : MonoBehaviour 
{
	private float mStartX;
	private Game mGame;
	private int mDistance;
	
	public GameDistance()
	{
		
	}
	
	void Awake()
	{
		mGame = GetComponent<Game>();
		mGame.HandleGameStart += OnGameStart;
		mGame.HandleDistanceRequest += OnDistanceRequest;
	}
	
	private void OnDistanceRequest(ref int inInt)
	{
		inInt = mDistance;
	}
	
	private void OnGameStart()
	{
		Player player = null;
		Game game = GetComponent<Game>();
		
		game.RequestPlayer(ref player);
		player.HandlePositionChanged += OnPositionChanged;
		mStartX = player.transform.position.x;
	}
	
	private void OnPositionChanged(Vector3 inVector3)
	{
		int lastDistance = mDistance;
		// The cast truncates toward zero, so moving 3.9 units gives 3, and sitting 0.5 units
		// behind the start gives 0.
		mDistance = (int)(inVector3.x - mStartX);
		
		if(mDistance != lastDistance)
		{
			mGame.FireDistanceChanged(mDistance);
		}
	}
}
