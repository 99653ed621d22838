/*
 * Answers depth requests with a fixed z value for each layer, rising from ocean at -2 through
 * land, water and player to item at 2.
 */
using UnityEngine;

public class WorldDepth : MonoBehaviour
{
    public enum Layer
    {
        kOcean,
        kLand,
        kPlayer,
        kItem,
        kWater,
    };

    void Awake()
    {
        World world = GetComponent<World>();
        world.HandleDepthRequest += OnDepthRequest;
    }

    void OnDepthRequest(Layer inLayer, ref float inFloat)
    {
        // A value outside these five cases leaves inFloat as the caller set it.
        switch(inLayer)
        {
            case Layer.kOcean:
                inFloat = -2f;
                break;

            case Layer.kLand:
                inFloat = -1f;
                break;

            case Layer.kWater:
                inFloat = 0f;
                break;

            case Layer.kPlayer:
                inFloat = 1f;
                break;

            case Layer.kItem:
                inFloat = 2f;
                break;
        }
    }
}
