/*
 * Sky component whose Awake is empty.
 */
using UnityEngine;

public class Sky : MonoBehaviour
{
    #region Unity
    void Awake()
    {
    }
    #endregion
}
