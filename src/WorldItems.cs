/*
 * Pools item instances by category and hands out inactive ones on request. Awake instantiates each
 * prefab under Items/Air, Ground, Space, Water and World as many times as its instance count asks,
 * deactivates the copies, then subscribes to item requests. A request for one of the four named
 * categories returns a random inactive item from that pool. Any other name is matched as an exact
 * item name in the World pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldItems : MonoBehaviour
{
    List<Item> mAirItems;
    List<Item> mGroundItems;
    List<Item> mSpaceItems;
    List<Item> mWaterItems;
    List<Item> mWorldItems;

    void Awake()
    {
        
        mAirItems = new List<Item>();
        mGroundItems = new List<Item>();
        mSpaceItems = new List<Item>();
        mWaterItems = new List<Item>();
        mWorldItems = new List<Item>();

        BuildItems("Air", mAirItems);
        BuildItems("Ground", mGroundItems);
        BuildItems("Space", mSpaceItems);
        BuildItems("Water", mWaterItems);
        BuildItems("World", mWorldItems);

        World world = GetComponent<World>();
        world.HandleItemRequest += OnItemRequest;
    }

    void BuildItems(string inDir, List<Item> inList)
    {
        GameObject go;
        int batchSize = 0;
        Item item;

        Object[] objs = Resources.LoadAll("Items/" + inDir);
        
        World world = GetComponent<World>();

        for (int i = 0; i < objs.Length; ++i)
        {
            go = objs[i] as GameObject;
            item = go.GetComponent<Item>();

            // A prefab with an instance count of 0 or less gets no copies.
            batchSize = item.mInstanceCount;

            for (int k = 0; k < batchSize; ++k)
            {
                go = Instantiate(objs[i]) as GameObject;
                go.name = objs[i].name;

                item = go.GetComponent<Item>();
                inList.Add(item);

                // Turn these items off because they're going to be
                // added to the scene in their sections.
                go.SetActive(false);
            }
        }
    }

    void OnItemRequest(string inName, float inHeight, ref Item inItem)
    {
        int useCount;
        List<Item> list = null;
        List<Item> pool = new List<Item>();

        switch (inName)
        {
            case "Air":
                list = mAirItems;
                break;
            case "Ground":
                list = mGroundItems;
                break;
            case "Water":
                list = mWaterItems;
                break;
            case "Space":
                list = mSpaceItems;
                break;
            default:
                list = mWorldItems;
                break;
        }

        if (list == null)
            return;

        if (list == mWorldItems)
        {
            // World items are not based upon use count,
            // so we just give the first item by name that
            // is available and leave.
            for (int i = 0; i < list.Count; ++i)
            {
                // Matches on the instance name, which BuildItems set to the prefab name, and skips
                // items already active; with no match inItem stays as passed.
                if (inName == list[i].name && !list[i].gameObject.activeInHierarchy)
                {
                    inItem = list[i];
                    return;
                }
            }
        }
        else
        {
            // Not the most efficient thing in the world, but it lets the rest of the system have
            // random item selection without having to rebuild lists.
            for (int i = list.Count - 1; i >= 0; --i)
            {
                // The loop runs backwards so that RemoveAt doesn't shift entries not yet visited.
                // Items reporting a use count of 0 leave the pool for good, and the -1 seed keeps
                // an item that reports nothing.
                if (!list[i].gameObject.activeInHierarchy)
                {
                    useCount = -1;
                    list[i].RequestUseCount(ref useCount);

                    if (useCount == 0)
                        list.RemoveAt(i);
                    else
                        pool.Add(list[i]);
                }
            }

            // When every item is active or used up, inItem stays as passed.
            if (pool.Count > 0)
                inItem = pool[Random.Range(0, pool.Count)];
        }
    }
}
