/*
 * Answers Game's camera request with the GameCamera on this object, so other code can reach the
 * camera through Game.
 */
using UnityEngine;

public class GameCameraRequest : MonoBehaviour 
{
	private GameCamera mGameCamera;
	
	public GameCameraRequest ()
	{
	}
	
	void Awake()
	{
		mGameCamera = GetComponent<GameCamera>();
		Game game = transform.Find("/Game").GetComponent<Game>();
		game.HandleGameCameraRequest += OnGameCameraRequest;
	}
	
	private void OnGameCameraRequest(ref GameCamera inGameCamera)
	{
		inGameCamera = mGameCamera;
	}
}
