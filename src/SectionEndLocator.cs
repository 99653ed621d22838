/*
 * Marks a section's end point. It registers with the Section on its hierarchy root and answers
 * end-point requests with its own world position, with z set to 0. It also draws editor gizmos: a
 * sphere at its position and three horizontal reference lines.
 */
using UnityEngine;

public class SectionEndLocator : MonoBehaviour
{
    #region Unity
    void Awake()
    {
        Transform parentT = transform;
        Section section = null;

        // The loop checks this transform and at most nine ancestors for the root; in a deeper
        // hierarchy section stays null and nothing subscribes.
        for (int i = 0; i < 10; ++i)
        {
            if (parentT.parent == null)
            {
                section = parentT.GetComponent<Section>();
                break;
            }

            parentT = parentT.parent;
        }

        if (section != null)
        {
            section.HandleEndPointRequest += OnEndPointRequest;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 0.1f);

        Gizmos.color = Color.blue;
        Vector3 a = new Vector3(-1000.0f, Ocean.kSurface, 0);
        Vector3 b = new Vector3(1000.0f, Ocean.kSurface, 0);
        Gizmos.DrawLine(a, b);

        Gizmos.color = Color.black;
        a.y = 80;
        b.y = 80;
        Gizmos.DrawLine(a, b);

        a.y = 130;
        b.y = 130;
        Gizmos.DrawLine(a, b);
    }
    #endregion

    #region Event
    void OnEndPointRequest(ref Vector3 inVector3)
    {
        inVector3 = transform.position;
        inVector3.z = 0;
    }
    #endregion
}
