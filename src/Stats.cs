/*
 * Event hub for named stats: callers fire create, reset and lookup requests, and the components
 * that subscribe to the events do the work. Each method forwards its arguments only when its event
 * has a subscriber. With no subscriber a call does nothing, and ref arguments keep the value the
 * caller passed in. Lookups hand the stat back through the ref parameter.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    public delegate void OnAction();
    public event OnAction HandleReset;

    public delegate void OnBoolStatRequest(string inKey, ref NoStatBool inBoolStat);
    public event OnBoolStatRequest HandleBoolStatRequest;

    public delegate void OnCreateBoolStat(string inKey, bool inIsEncrypted, bool inDefaultValue);
    public event OnCreateBoolStat HandleCreateBoolStat;

    public delegate void OnCreateIntStat(string inKey, bool inIsEncrypted, int inDefaultValue);
    public event OnCreateIntStat HandleCreateIntStat;

    public delegate void OnIntStatRequest(string inKey, ref NoStatInt inIntStat);
    public event OnIntStatRequest HandleIntStatRequest;

    public void FireCreateStat(string inKey, bool inIsEncrypted, bool inDefaultValue)
    {
        if (HandleCreateBoolStat != null)
            HandleCreateBoolStat(inKey, inIsEncrypted, inDefaultValue);
    }

    /// <summary>
    /// The overloads differ only in the type of the default value, which selects the int or the
    /// bool creation event.
    /// </summary>
    public void FireCreateStat(string inKey, bool inIsEncrypted, int inDefaultValue)
    {
        if (HandleCreateIntStat != null)
            HandleCreateIntStat(inKey, inIsEncrypted, inDefaultValue);
    }

    public void FireReset()
    {
        if (HandleReset != null)
            HandleReset();
    }

    public void RequestBoolStat(string inKey, ref NoStatBool inBoolStat)
    {
        if (HandleBoolStatRequest != null)
            HandleBoolStatRequest(inKey, ref inBoolStat);
    }

    public void RequestIntStat(string inKey, ref NoStatInt inIntStat)
    {
        if (HandleIntStatRequest != null)
            HandleIntStatRequest(inKey, ref inIntStat);
    }
}
