/*
 * Keeps the SkyGradient child in line with the camera horizontally. Each camera position update
 * copies the camera's x while the child keeps its own y and z.
 */
using UnityEngine;

public class SkyGradient : MonoBehaviour
{
    private Transform mTransform;

    #region Unity
    void Awake()
    {
        mTransform = transform.FindChild("SkyGradient");
    }

    void Start()
    {
        GameCamera camera = null;
        Game.sInstance.RequestGameCamera(ref camera);
        camera.HandlePositionUpdated += OnPositionUpdated;
    }
    #endregion

    #region Event

    void OnPositionUpdated(Vector3 inVector3)
    {
        inVector3.z = mTransform.position.z;
        inVector3.y = mTransform.position.y;
 
        mTransform.position = inVector3;
    }
    #endregion
}
