/*
 * Logs a timed Game metrics event at game start and ends it at game over. It then logs points,
 * distance and their sum, each bucketed into ranges of 1000.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMetrics : MonoBehaviour
{		
	public GameMetrics()
	{
	}
	
	void Awake()
	{
		Game game = GetComponent<Game>();
		
		// The handlers are hooked up only if a metrics instance exists at wake-up, so nothing is
		// logged otherwise.
		if(NoMetrics.sInstance != null)
		{
			game.HandleGameStart += OnGameStart;
			game.HandleGameOver += OnGameOver;
		}
	}
	
	private void OnGameStart()
	{
		NoMetrics.LogEvent("Game", true);

	}
	
	private void OnGameOver()
	{
		NoMetrics.EndTimedEvent("Game");
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		
		int points = 0;
		int distance = 0;
		int score = 0;
		
		Game.sInstance.RequestPoints(ref points);
		Game.sInstance.RequestDistance(ref distance);
		// This is the same sum GameAchievements uses as its score.
		score = points + distance;
		
		eventParams.Add("Points", NoMetrics.GetStringValueRange(points, 1000));
		eventParams.Add("Distance", NoMetrics.GetStringValueRange(distance, 1000));
		eventParams.Add("Score", NoMetrics.GetStringValueRange(score, 1000));
		
		NoMetrics.LogEventWithParameters("Game", eventParams, true);
	}
}
