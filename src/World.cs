/*
 * Event hub for the world: section loading and activation, lockable item notices, depth and item
 * lookups and the start position all pass through its events. Fire methods tell subscribers that
 * something happened, and Request methods let a subscriber fill a ref argument. Each method checks
 * for subscribers first, so with none it does nothing and ref values stay as passed. WorldLoader
 * and WorldBuilder fire the section events, while WorldDepth and WorldItems answer the depth and
 * item lookups.
 */
using UnityEngine;

public class World : MonoBehaviour
{
    public delegate void OnAction();
    public event OnAction HandleWorldLoaded;

    public delegate void OnDepthRequest(WorldDepth.Layer inType, ref float inFloat);
    public event OnDepthRequest HandleDepthRequest;

    public delegate void OnLockableItemCreated(bool inIsMasterLock, Item inItem);
    public event OnLockableItemCreated HandleLockableItemCreated;

    public delegate void OnLockedItemStatusUpdate(Item inItem, float inStartPercent, float inEndPercent);
    public event OnLockedItemStatusUpdate HandleLockedItemStatusUpdate;

    public delegate void OnItemRequest(string inName, float inHeight, ref Item inItem);
    public event OnItemRequest HandleItemRequest;

    public delegate void OnSection(Section inSection);
    public event OnSection HandleSectionLoaded;
    public event OnSection HandleSectionActivated;
    public event OnSection HandleSectionDeactivated;

    public delegate void OnVector3(Vector3 inVector3);
    public event OnVector3 HandleStartPos;

    public void FireLockableItemCreated(bool inIsMasterLock, Item inItem)
    {
        if (HandleLockableItemCreated != null)
            HandleLockableItemCreated(inIsMasterLock, inItem);
    }
    public void FireLockedItemStatusUpdate(Item inItem, float inStartPercent, float inEndPercent)
    {
        if (HandleLockedItemStatusUpdate != null)
            HandleLockedItemStatusUpdate(inItem, inStartPercent, inEndPercent);
    }
    public void FireSectionActivated(Section inSection)
    {
        if (HandleSectionActivated != null)
            HandleSectionActivated(inSection);
    }

    public void FireSectionDeactivated(Section inSection)
    {
        if (HandleSectionDeactivated != null)
            HandleSectionDeactivated(inSection);
    }

    public void FireSectionLoaded(Section inSection)
    {
        if (HandleSectionLoaded != null)
            HandleSectionLoaded(inSection);
    }

    public void FireStartPos(Vector3 inVector3)
    {
        if (HandleStartPos != null)
            HandleStartPos(inVector3);
    }

    public void FireWorldLoaded()
    {
        if (HandleWorldLoaded != null)
            HandleWorldLoaded();
    }

    /// <summary>
    /// With no subscriber inFloat keeps the caller's starting value, which therefore serves as the
    /// fallback.
    /// </summary>
    public void RequestDepth(WorldDepth.Layer inType, ref float inFloat)
    {
        if (HandleDepthRequest != null)
            HandleDepthRequest(inType, ref inFloat);
    }

    /// <summary>
    /// inName selects the item category or item name; inHeight goes to the handler unchanged, and
    /// WorldItems does not read it.
    /// </summary>
    public void RequestItem(string inName, float inHeight, ref Item inItem)
    {
        if (HandleItemRequest != null)
            HandleItemRequest(inName, inHeight, ref inItem);
    }
}
