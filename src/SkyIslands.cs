/*
 * Scrolls the direct children named SkyIsland sideways as the camera's bounds move, and recycles
 * any that pass the left edge. Awake sets their y to 5.8. Start records the camera's left edge so
 * that the first bounds update measures movement from there.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyIslands : MonoBehaviour
{
    public NoRange mOffset = new NoRange(10, 30);
    public float mScrollMultiplier = 0.5f;
    private List<Transform> mSkyIslandTransforms;
    private Vector3 mLastCameraPos;

    #region Unity
    void Awake()
    {
        mSkyIslandTransforms = new List<Transform>();

        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);

            if (child.name == "SkyIsland")
            {
                mSkyIslandTransforms.Add(child);
                Vector3 position = child.position;
                position.y = 5.8f;
                child.position = position;
            }
        }
    }

    void Start()
    {
        GameCamera camera = null;
        Game.sInstance.RequestGameCamera(ref camera);
        camera.HandleBoundsUpdated += OnCameraBoundsUpdated;

        Vector2 lowerLeft = Vector2.zero;
        Vector2 upperRight = Vector2.zero;
        camera.RequestBounds(ref lowerLeft, ref upperRight);

        mLastCameraPos.x = lowerLeft.x;
    } 
    #endregion

    #region Event
    void OnCameraBoundsUpdated(Vector3 inLowerLeft, Vector3 inUpperRight)
    {
        // If the left edge moves from 0 to 10, xDelta is -10, so with mScrollMultiplier 0.5 each
        // island shifts 5 units left in world space.
        float xDelta = mLastCameraPos.x - inLowerLeft.x;
        mLastCameraPos = inLowerLeft;

        if (xDelta == 0)
        {
            return;
        }

        for (int i = 0; i < mSkyIslandTransforms.Count; ++i)
        {
            mSkyIslandTransforms[i].Translate(xDelta * mScrollMultiplier, 0, 0, Space.World);
        }

        for (int i = 0; i < mSkyIslandTransforms.Count; ++i)
        {
            if (mSkyIslandTransforms[i].position.x < inLowerLeft.x)
            {
                Vector3 localPos = mSkyIslandTransforms[i].position;
                // An island left of the view's left edge jumps past the right edge by a random
                // amount taken from mOffset.
                localPos.x = inUpperRight.x + mOffset.GetRandomFloat();
                mSkyIslandTransforms[i].position = localPos;
            }
        }
    }
    #endregion
}
