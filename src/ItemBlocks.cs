/*
 * Turns any block hit into an explosion centered on the player's position, using this object's
 * force, radius and gravity, then fires Enter for the whole item.
 */
using UnityEngine;

public class ItemBlocks : MonoBehaviour {

	public float mForce = 100;
	public float mRadius = 10;
	public Vector3 mGravity = Vector3.zero;

	private void Awake () {
		Item item = GetComponent<Item>();
		item.HandleBlockHit += OnBlockHit;
	}

	private void OnBlockHit (ItemBlock inBlock) {
		Player player = null;
		Game.sInstance.RequestPlayer (ref player);
		Vector3 playerPos = player.transform.position;
		GetComponent<Item>().FireBlockExplosion (inBlock, mRadius, mForce, mGravity, playerPos);
		GetComponent<Item>().FireEnter();
	}
}
