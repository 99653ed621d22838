/*
 * Answers the section's minimum-distance request with the inspector value mDistance.
 */
using UnityEngine;

public class SectionDistance : MonoBehaviour
{
    public int mDistance; // minimum distance from previous section

    #region Unity
    void Awake()
    {
        Section section = GetComponent<Section>();
        section.HandleMinimumDistanceRequest += OnMinimumDistanceRequest;
    }
    #endregion

    #region Event
    void OnMinimumDistanceRequest(ref int inInt)
    {
        inInt = mDistance;
    }
    #endregion
}
