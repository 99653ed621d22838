/*
 * Moves this object to each position the player reports, with z replaced by the depth the World
 * gives for the player layer.
 */
using UnityEngine;

public class PlayerVisPosition : MonoBehaviour
{
    private float mDepth;
    private Transform mTransform;

    #region Unity

    void Awake()
    {
        mTransform = transform;
    }

    void Start()
    {
        Player player = null;
        Game.sInstance.RequestPlayer(ref player);
        player.HandlePositionChanged += OnPlayerPositionChanged;

        World world = null;
        Game.sInstance.RequestWorld(ref world);
        world.RequestDepth(WorldDepth.Layer.kPlayer, ref mDepth);
    }

    #endregion

    #region Event

    void OnPlayerPositionChanged(Vector3 inVector3)
    {
        // inVector3 is a struct copy, so changing its z here leaves the player's own value
        // untouched.
        inVector3.z = mDepth;
        mTransform.position = inVector3;
    }
    #endregion
}
