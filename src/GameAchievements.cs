/*
 * Collects fifteen score-threshold achievements from child objects at wake-up and, when the game
 * ends, reports at most one of them. The game-over handler adds distance and points into a score.
 * It then walks the list in insertion order and stops at the first entry not yet achieved. That
 * entry is reported complete only if the score passes its threshold, so the list order decides
 * which achievement can unlock next.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAchievements : MonoBehaviour 
{
	private List<NoAchievement> mAchievements;
	
	public GameAchievements()
	{
	}
	
	void Awake()
	{
		// The order of adding matters, because OnGameOver only ever checks the first unachieved
		// entry.
		mAchievements = new List<NoAchievement>();
		mAchievements.Add(transform.FindChild("Achievements/zombiev.100").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.250").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.500").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.1k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.2.5k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.5k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.10k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.15k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.20k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.25k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.30k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.40k").GetComponent<NoAchievement>());		
		mAchievements.Add(transform.FindChild("Achievements/zombiev.50k").GetComponent<NoAchievement>());		
		mAchievements.Add(transform.FindChild("Achievements/zombiev.75k").GetComponent<NoAchievement>());
		mAchievements.Add(transform.FindChild("Achievements/zombiev.100k").GetComponent<NoAchievement>());
		
		Game game = GetComponent<Game>();
		game.HandleGameOver += OnGameOver;
	}

	private void OnGameOver()
	{
		GameAchievement ach;
		int points = 0;
		int distance = 0;
		int score = 0;
		
		Game.sInstance.RequestDistance(ref distance);
		Game.sInstance.RequestPoints(ref points);
		
		score = distance + points;
		
		for(int i = 0; i < mAchievements.Count; i++)
		{
			// The threshold is read from a separate GameAchievement component on the same child
			// object as the NoAchievement.
			ach = mAchievements[i].GetComponent<GameAchievement>();
			
			if(!mAchievements[i].isAchieved)
			{
				// The comparison is strictly greater, so distance 60 plus points 40 gives 100,
				// which does not unlock a threshold of 100.
				if(score > ach.mScore)
				{
					mAchievements[i].Report(100.0);
				}
				// The loop breaks whether or not it reported, so one game unlocks at most one
				// achievement even when the score passes several thresholds.
				break;
			}
		}

	}
}
