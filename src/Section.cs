/*
 * Serves as an event hub so that a section's other components can talk to each other without
 * holding references. Each Fire method broadcasts to its subscribers. Each Request method passes a
 * ref value through its subscribers so that one of them can fill it in. With no subscriber, a
 * method does nothing and a requested value keeps whatever the caller put in it.
 */
using UnityEngine;

public class Section : MonoBehaviour
{
    public delegate void OnAction();
    public delegate void OnIntRequest(ref int inInt);
    public delegate void OnLineRequest(ref NoLine inLine);
    public delegate void OnSectionTypeRequest(ref SectionConfig.Type inType);
    public delegate void OnVector3(Vector3 inVector3);
    public delegate void OnVector3Request(ref Vector3 inVector3);

    #region HandleEvents
    public event OnAction HandleActivate;
    public event OnAction HandleDeactivate;
    public event OnIntRequest HandleInstanceCountRequest;
    public event OnIntRequest HandleMinimumDistanceRequest;
    public event OnSectionTypeRequest HandleSectionTypeRequest;
    public event OnVector3 HandleConnect; // Connect here Direction
    public event OnVector3Request HandleEndPointRequest;
    #endregion

    #region FireEvents
    public void FireActivate()
    {
        if (HandleActivate != null)
        {
            HandleActivate();
        }
    }

    /// <summary>
    /// SectionConnector moves the section to this position and SectionLandMesh moves its plane here
    /// when it fires.
    /// </summary>
    public void FireConnect(Vector3 inConnectionPosition)
    {
        if (HandleConnect != null)
        {
            HandleConnect(inConnectionPosition);
        }
    }

    public void FireDeactivate()
    {
        if (HandleDeactivate != null)
        {
            HandleDeactivate();
        }
    }
    #endregion

    #region RequestEvents
    /// <summary>
    /// With several handlers, each sees the value the previous one wrote, so the last one to run
    /// decides the result.
    /// </summary>
    public void RequestInstanceCount(ref int inCount)
    {
        if (HandleInstanceCountRequest != null)
        {
            HandleInstanceCountRequest(ref inCount);
        }
    }

    public void RequestSectionType(ref SectionConfig.Type inType)
    {
        if (HandleSectionTypeRequest != null)
        {
            HandleSectionTypeRequest(ref inType);
        }
    }

    public void RequestEndPoint(ref Vector3 inVector3)
    {
        if (HandleEndPointRequest != null)
        {
            HandleEndPointRequest(ref inVector3);
        }
    }

    public void RequestMinimumDistance(ref int inInt)
    {
        if (HandleMinimumDistanceRequest != null)
        {
            HandleMinimumDistanceRequest(ref inInt);
        }
    }
    #endregion
}
