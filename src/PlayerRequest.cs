/*
 * Answers the Game's player request with this object's Player; Awake finds the Game by the root
 * path /Game.
 */
using UnityEngine;

public class PlayerRequest : MonoBehaviour
{
    private Player mPlayer;

    #region Unity

    void Awake()
    {
        mPlayer = GetComponent<Player>();

        Game game = transform.Find("/Game").GetComponent<Game>();
        game.HandlePlayerRequest += OnPlayerRequest;
    }
    #endregion

    #region Event
    void OnPlayerRequest(ref Player inPlayer)
    {
        inPlayer = mPlayer;
    }
    #endregion
}
