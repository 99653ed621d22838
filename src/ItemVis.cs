/*
 * At Start, moves the child "Vis" to the z depth the World gives for mLayer, keeping its x and y.
 */
using UnityEngine;

public class ItemVis : MonoBehaviour {

	public WorldDepth.Layer mLayer = WorldDepth.Layer.kItem;

	private void Start () {
		Transform vis = transform.FindChild ("Vis");
		Vector3 pos = vis.position;
		World world = null;
		Game.sInstance.RequestWorld (ref world);
		world.RequestDepth (mLayer, ref pos.z);
		vis.position = pos;
	}
}
