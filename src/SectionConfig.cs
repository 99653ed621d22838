/*
 * Holds a section's type and instance count, both set in the inspector, and supplies them through
 * the section's request events.
 */
using UnityEngine;

public class SectionConfig : MonoBehaviour
{
    public enum Type
    {
        kNormal = 0,
        kStart,
        kVolcano,
    }

    public Type mType;
    public int mInstanceCount = 1;

    #region Unity
    public void Awake()
    {
        Section section = GetComponent<Section>();
        section.HandleInstanceCountRequest += OnInstanceCountRequest;
        section.HandleSectionTypeRequest += OnTypeRequest;
    }
    #endregion

    #region Event
    void OnInstanceCountRequest(ref int inInt)
    {
        // Overwrites whatever the caller passed in, since it answers without conditions.
        inInt = mInstanceCount;
    }

    void OnTypeRequest(ref Type inType)
    {
        inType = mType;
    }
    #endregion
}
