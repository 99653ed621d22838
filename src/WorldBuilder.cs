/*
 * Lays sections end to end to the right as the camera moves. Loaded sections go into an inactive
 * pool, or into a held-back list when they report a minimum distance above zero. On each camera
 * bounds update it moves held-back sections into the pool, retires sections left of the view and,
 * unless the last section already reaches past the right edge, connects one random pooled section
 * at the running end point. Volcano sections are picked every 250 to 750 units.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBuilder : MonoBehaviour
{
    const float kMinVolcanoDis = 250f;
    const float kMaxVolcanoDis = 750f;

    float mNextVolcanoDistance;
    /// <summary>
    /// Smallest minimum distance among held-back sections, or -1 when none remain; it is compared
    /// with the camera's left edge.
    /// </summary>
    int mNextDisabledDistance;

    List<Section> mActiveSections;
    List<Section> mDistanceDisabledSections;
    List<Section> mInactiveSections;

    /// <summary>
    /// End point of the most recently activated section; the next section connects here.
    /// </summary>
    Vector3 mEndPoint;

    Vector3 mOceanOffset = new Vector3(0, 0, 0);

    World mWorld;

    void Awake()
    {
        mActiveSections = new List<Section>();
        mDistanceDisabledSections = new List<Section>();
        mInactiveSections = new List<Section>();

        mWorld = GetComponent<World>();
        mWorld.HandleSectionLoaded += OnSectionLoaded;
        mWorld.HandleWorldLoaded += OnWorldLoaded;

        mEndPoint = new Vector3(0f, 0f, 0f);
        mNextVolcanoDistance = Random.Range(kMinVolcanoDis, kMaxVolcanoDis);
    }

    void Start()
    {
        GameCamera gameCamera = null;
        Game.sInstance.RequestGameCamera(ref gameCamera);
        gameCamera.HandleBoundsUpdated += OnCameraBoundsChanged;
    }

    /// <summary>
    /// Picks evenly among inactive sections of the requested type; with no candidate nothing is
    /// activated and the end point stays put.
    /// </summary>
    void ActivateSection(SectionConfig.Type inType)
    {
        Section section = null;

        List<Section> candidates = new List<Section>();
        SectionConfig.Type type = SectionConfig.Type.kNormal;
        for (int i = 0; i < mInactiveSections.Count; ++i)
        {
            mInactiveSections[i].RequestSectionType(ref type);
            if (type == inType)
                candidates.Add(mInactiveSections[i]);
        }

        if (candidates.Count == 0)
        {
            return;
        }

        section = candidates[Random.Range(0, candidates.Count)];

        section.FireConnect(mEndPoint);
        // The section is connected at the old end point before the new end point is read, which
        // chains each section onto the previous one.
        section.RequestEndPoint(ref mEndPoint);
        section.FireActivate();
        mInactiveSections.Remove(section);
        mActiveSections.Add(section);

        mWorld.FireSectionActivated(section);
    }

    void DeactivateSection(Section inSection)
    {
        inSection.FireDeactivate();
        mActiveSections.Remove(inSection);
        mInactiveSections.Add(inSection);

        mWorld.FireSectionDeactivated(inSection);
    }

    // The distance for the lastSection.
    Vector3 GetLastLinePoint()
    {
        return (mEndPoint);
    }

    void OnCameraBoundsChanged(Vector3 inLowerLeft, Vector3 inUpperRight)
    {
        bool cancelActivate = false;
        Section section;
        int minDistance = 0;
        Vector3 endPoint = Vector3.zero;

        // If we have a distance disabled section and our lowerleft crossed it's threshold.
        if (mNextDisabledDistance != -1 && inLowerLeft.x >= mNextDisabledDistance)
        {
            // Go through the sections and check them, deactivating any
            // dead ones.
            for (int i = mDistanceDisabledSections.Count - 1; i >= 0; --i)
            {
                // Seeded high so that a section which doesn't report a distance stays held back.
                minDistance = 999999;
                mDistanceDisabledSections[i].RequestMinimumDistance(ref minDistance);
                
                // This section is now disabled.
                if (minDistance < inLowerLeft.x)
                {
                    // Example: a minimum distance of 300 with the left edge at 301 moves the
                    // section into the inactive pool.
                    mInactiveSections.Add(mDistanceDisabledSections[i]);
                    mDistanceDisabledSections.RemoveAt(i);
                }
            }

            SetNextDisabledDistance();
        }
        
        // Go through the list in reverse order because we
        // delete items from it as we go.
        for (int i = mActiveSections.Count - 1; i >= 0; --i)
        {
            section = mActiveSections[i];
            section.RequestEndPoint(ref endPoint);

            // A section is retired only once its end point lies wholly left of the view.
            if (endPoint.x < inLowerLeft.x)
                DeactivateSection(section);
        }

        // Check if we can just settle for merely adjusting the camera rather
        // than forcing a section to be made.
        if (mActiveSections.Count > 0)
        {
            mActiveSections[mActiveSections.Count - 1].RequestEndPoint(ref endPoint);
            // Example: with the right edge at 100, a last end point of 112 skips activation, while
            // 108 adds a section. Each update adds at most one section.
            if (endPoint.x > (inUpperRight.x + 10f))
                cancelActivate = true;
        }

        if (cancelActivate)
            return;

        if (inUpperRight.x > mNextVolcanoDistance)
        {
            // The next threshold is measured from the current right edge, and it moves on even
            // when no volcano section was free to activate.
            mNextVolcanoDistance = inUpperRight.x + Random.Range(kMinVolcanoDis, kMaxVolcanoDis);
            ActivateSection(SectionConfig.Type.kVolcano);
        }
        else
            ActivateSection(SectionConfig.Type.kNormal);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(mEndPoint, 1.0f);
    }

    void OnSectionLoaded(Section inSection)
    {
        int minDistance = 0;
        inSection.RequestMinimumDistance(ref minDistance);

        // Sections with a minimum distance of 0 can be used at once; the others wait until the
        // camera reaches that distance.
        if (minDistance == 0)
            mInactiveSections.Add(inSection);
        else
            mDistanceDisabledSections.Add(inSection);
    }

    void OnWorldLoaded()
    {
        SetNextDisabledDistance();
        ActivateSection(SectionConfig.Type.kStart);
    }

    void SetNextDisabledDistance()
    {
        mNextDisabledDistance = 999999;
        int dist;

        for (int i = 0; i < mDistanceDisabledSections.Count; ++i)
        {
            dist = 999999;
            mDistanceDisabledSections[i].RequestMinimumDistance(ref dist);
            
            if (dist < mNextDisabledDistance)
                mNextDisabledDistance = dist;
        }

        if (mNextDisabledDistance == 999999)
            mNextDisabledDistance = -1;
    }
}
