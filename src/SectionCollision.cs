/*
 * Puts a section's ground pieces on the Ground layer once, in Awake.
 */
using UnityEngine;

public class SectionCollision : MonoBehaviour
{
    #region Unity
    void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);

            // Only direct children named NoTileMap are searched, and only the direct children of
            // their Ground child change layer, not deeper descendants.
            if (child.name == "NoTileMap")
            {
                Transform collisionT = child.FindChild("Ground");

                if (collisionT != null)
                {
                    for (int n = 0; n < collisionT.childCount; ++n)
                    {
                        collisionT.GetChild(n).gameObject.layer = LayerMask.NameToLayer("Ground");
                    }
                }
            }
        }
    }
    #endregion
}
