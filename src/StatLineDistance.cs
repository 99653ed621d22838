/*
 * Marks the player's best distance. The object hides itself in Start, and its handler stays
 * subscribed while it is inactive. On game start it moves to the player's x plus the HighDistance
 * stat and reappears only when that stat is above zero.
 */
using UnityEngine;

public class StatLineDistance : MonoBehaviour
{
    #region Unity
    void Start()
    {
        gameObject.SetActive(false);
        Game.sInstance.HandleGameStart += OnGameStart;
    }
    #endregion

    #region Event
    void OnGameStart()
    {
        Stats stats = null;
        Player player = null;
        NoStatInt statTravel = null;

        Game.sInstance.RequestPlayer(ref player);
        Game.sInstance.RequestStats(ref stats);

        stats.RequestIntStat("HighDistance", ref statTravel);

        Vector3 localPos = transform.position;
        // A player at x 5 with a best of 120 places the marker at x 125.
        localPos.x = player.transform.position.x + statTravel.value;
        transform.position = localPos;

        if (statTravel.value > 0)
        {
            gameObject.SetActive(true);
        }
    }
    #endregion
}
