/*
 * Moves the section to the position passed with each connect event, so the section is placed where
 * it connects.
 */
using UnityEngine;

public class SectionConnector : MonoBehaviour
{
    private Transform mEndPoint;

    #region Unity

    void Awake()
    {
        Section section = GetComponent<Section>();
        section.HandleConnect += OnConnect;
    }
    #endregion

    #region Event

    void OnConnect(Vector3 inVector3)
    {
        transform.position = inVector3;
    }
    #endregion 
}
