/*
 * Answers the Game object's stats request with the Stats component on this object; it finds Game
 * by the absolute path "/Game" in Awake.
 */
using UnityEngine;

public class StatsRequest : MonoBehaviour
{
    Stats mStats;

    void Awake()
    {
        mStats = GetComponent<Stats>();

        Game game = transform.Find("/Game").GetComponent<Game>();
        game.HandleStatsRequest += OnStatsRequest;
    }

    void OnStatsRequest(ref Stats inStats)
    {
        inStats = mStats;
    }
}
