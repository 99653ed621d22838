/*
 * Relays a section's activate and deactivate events to every ItemLocator below it. Awake collects
 * the locators once, so locators added later are not reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionItems : MonoBehaviour
{
    private List<ItemLocator> mItemLocators;
    private Transform mTransform;

    #region Unity
    void Awake()
    {
        mTransform = transform;
        mItemLocators = new List<ItemLocator>();
        FindItemLocators(transform);

        Section section = GetComponent<Section>();
        section.HandleActivate += OnActivateItems;
        section.HandleDeactivate += OnDeactivate;
    }
    #endregion

    /// <summary>
    /// Searches all descendants depth-first, adding each child before searching its own children;
    /// the starting transform itself is not checked.
    /// </summary>
    private void FindItemLocators(Transform inTransform)
    {
        for (int i = 0; i < inTransform.childCount; ++i)
        {
            ItemLocator locator = inTransform.GetChild(i).GetComponent<ItemLocator>();
            if (locator != null)
            {
                mItemLocators.Add(locator);
            }

            FindItemLocators(inTransform.GetChild(i));
        }
    }

    #region Event

    void OnActivateItems()
    {
        foreach (ItemLocator locator in mItemLocators)
        {
            locator.FireActivate();
        }
    }

    void OnDeactivate()
    {
        foreach (ItemLocator locator in mItemLocators)
        {
            locator.FireDeactivate();
        }
    }
    #endregion
}
