/*
 * Holds the stat components as child objects and answers the create, lookup and reset events of
 * the Stats component on the same object. Awake instantiates every prefab under the Stats
 * resources folder and sorts each into the int or bool list by the component it carries, then
 * subscribes. Stats created later go into the same lists, so lookups search loaded and created
 * stats alike.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsList : MonoBehaviour
{
    List<NoStatInt> mIntStats;
    List<NoStatBool> mBoolStats;

    void Awake()
    {
        mIntStats = new List<NoStatInt>();
        mBoolStats = new List<NoStatBool>();

        // Load in the default stats.
        Object[] objs = Resources.LoadAll("Stats");
        foreach (Object obj in objs)
        {
            GameObject go = Instantiate(obj) as GameObject;
            go.transform.parent = transform;
            go.name = obj.name;

            // A prefab with neither component is still instantiated and parented, but it goes into
            // no list and can't be found by key.
            if (go.GetComponent<NoStatInt>() != null)
                mIntStats.Add(go.GetComponent<NoStatInt>());
            else if (go.GetComponent<NoStatBool>() != null)
                mBoolStats.Add(go.GetComponent<NoStatBool>());
        }

        // Setup the request callbacks.
        Stats stats = GetComponent<Stats>();
        stats.HandleIntStatRequest += OnIntStatRequest;
        stats.HandleBoolStatRequest += OnBoolStatRequest;
        stats.HandleCreateBoolStat += OnCreateBoolStat;
        stats.HandleCreateIntStat += OnCreateIntStat;
        stats.HandleReset += OnReset;
    }

    void OnCreateBoolStat(string inKey, bool inIsEncrypted, bool inDefaultValue)
    {
        // Creation does nothing when a stat with this key already exists, so the first definition
        // keeps its encryption flag and default, even if it was loaded from resources.
        for (int i = 0; i < mBoolStats.Count; ++i)
        {
            if (mBoolStats[i].mKey == inKey)
                return;
        }

        GameObject go = new GameObject(inKey);
        go.transform.parent = transform;

        NoStatBool no = go.AddComponent<NoStatBool>();
        no.mKey = inKey;
        no.mIsEncrypted = inIsEncrypted;
        no.mInitialBool = inDefaultValue;
        no.Init();

        mBoolStats.Add(no);
    }

    void OnCreateIntStat(string inKey, bool inIsEncrypted, int inDefaultValue)
    {
        for (int i = 0; i < mIntStats.Count; ++i)
        {
            if (mIntStats[i].mKey == inKey)
                return;
        }

        GameObject go = new GameObject(inKey);
        go.transform.parent = transform;

        NoStatInt no = go.AddComponent<NoStatInt>();
        no.mKey = inKey;
        no.mIsEncrypted = inIsEncrypted;
        no.mInitialInt = inDefaultValue;
        no.Init();

        mIntStats.Add(no);
    }

    /// <summary>
    /// Linear search by key; on a miss the ref argument is left as the caller passed it.
    /// </summary>
    void OnBoolStatRequest(string inKey, ref NoStatBool inBoolStat)
    {
        for (int i = 0; i < mBoolStats.Count; ++i)
        {
            if (mBoolStats[i].mKey == inKey)
            {
                inBoolStat = mBoolStats[i];
                return;
            }
        }
    }

    void OnIntStatRequest(string inKey, ref NoStatInt inStat)
    {
        for (int i = 0; i < mIntStats.Count; ++i)
        {
            if (mIntStats[i].mKey == inKey)
            {
                inStat = mIntStats[i];
                return;
            }
        }
    }

    /// <summary>
    /// Resets every int stat first, then every bool stat.
    /// </summary>
    void OnReset()
    {
        for (int i = 0; i < mIntStats.Count; ++i)
            mIntStats[i].Reset();

        for (int i = 0; i < mBoolStats.Count; ++i)
            mBoolStats[i].Reset();
    }
}
