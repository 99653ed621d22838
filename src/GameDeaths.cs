/*
 * Adds one to the Deaths integer stat each time the player brakes, looking the stat up through
 * Game on every call.
 */
using UnityEngine;

public class GameDeaths : MonoBehaviour 
{
	public GameDeaths()
	{
	}
	
	void Start()
	{
		Player player = null;
		Game.sInstance.RequestPlayer(ref player);
		player.HandleBrake += OnBrake;
	}

	private void OnBrake()
	{	
		Stats stats = null;
		NoStatInt stat = null;
		
		Game.sInstance.RequestStats(ref stats);
		stats.RequestIntStat("Deaths", ref stat);
		stat.SetStat(stat.value + 1);
	}
}
