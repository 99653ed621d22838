/*
 * When a LaunchPath child exists, it is detached to the scene root and its Line child is moved
 * under this section instead.
 */
using UnityEngine;

public class SectionLine : MonoBehaviour
{
    #region Unity
    void Awake()
    {
        Transform launchTransform = transform.FindChild("LaunchPath");

        if (launchTransform != null)
        {
            launchTransform.parent = null;
            launchTransform = launchTransform.FindChild("Line");
            launchTransform.parent = transform;
        }
    }
    #endregion
}
