/*
 * Answers the Game object's world request with the World component on this object; it subscribes
 * in Awake through the object at path "/Game".
 */
using UnityEngine;

public class WorldRequest : MonoBehaviour
{
    World mWorld;

    void Awake()
    {
        mWorld = GetComponent<World>();

        Game game = transform.Find("/Game").GetComponent<Game>();
        game.HandleWorldRequest += OnWorldRequest;
    }

    void OnWorldRequest(ref World inWorld)
    {
        inWorld = mWorld;
    }
}
