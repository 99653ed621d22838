/*
 * Player visual component whose Awake does nothing.
 */
using UnityEngine;

public class PlayerVis : MonoBehaviour
{
    #region Unity

    void Awake()
    {
    }
    #endregion
}
