/*
 * Ocean surface height on the y axis, which OceanSprite uses to place water tiles.
 */
using UnityEngine;

public class Ocean : MonoBehaviour {
	public const float kSurface = 6f;
}
