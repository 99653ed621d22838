/*
 * Builds a ground mesh under a section's path line and ties its visibility and placement to the
 * section's events. Awake makes a plane with two vertices per line point, starts it hidden and
 * subscribes to the section. Start sets the plane's z to the land layer depth. Each connect then
 * moves the plane to the connect position with z -0.5.
 */
using UnityEngine;

public class SectionLandMesh : MonoBehaviour
{
    public Material mMaterial;

    private GameObject mPlaneGameObject;
    private Transform mPlaneTransform;

    #region Unity
    void Awake()
    {
        NoLine line = transform.FindChild("Path/Line").GetComponent<NoLine>();
        NoPlane plane = NoPlane.Create("LandMesh", line.points.Length, 2, 1f, NoPlane.TriangleDir.kLeftRight);

        Vector3[] verts = plane.verts;
        Vector3 position;
        int index = 0;
        plane.transform.parent = transform;

        for (int column = 0; column < plane.mColums; ++column)
        {
            // Each column writes a bottom vertex at y -1 and then a top vertex on the line point,
            // so a 3-point line fills indexes 0 to 5 as bottom, top pairs.
            position = line.points[column];
            verts[index] = position;
            verts[index].y = -1f;
            index++;
            verts[index] = position;
            index++;
        }

        plane.verts = verts;
        plane.meshRenderer.material = mMaterial;
        // Bounds are recalculated because the vertices changed after the plane was made.
        plane.mesh.RecalculateBounds();

        mPlaneTransform = plane.transform;
        mPlaneGameObject = plane.gameObject;
        mPlaneGameObject.SetActive(false);

        Section section = GetComponent<Section>();
        section.HandleConnect += OnConnect;
        section.HandleActivate += OnActivate;
        section.HandleDeactivate += OnDeactivate;
    }

    void Start()
    {
        Vector3 localpos = mPlaneTransform.position;
        World world = null; 
        Game.sInstance.RequestWorld(ref world);
        world.RequestDepth(WorldDepth.Layer.kLand, ref localpos.z);
        mPlaneTransform.position = localpos;
    }

    #endregion

    #region Event
    void OnDeactivate()
    {
        mPlaneGameObject.SetActive(false);
    }

    void OnActivate()
    {
        mPlaneGameObject.SetActive(true);
    }

    void OnConnect(Vector3 inVector3)
    {
        inVector3.z = -0.5f;
        mPlaneTransform.position = inVector3;
    }
    #endregion
}
