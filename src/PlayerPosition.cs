/*
 * Places the player at the world's start position once, then unsubscribes. Each LateUpdate reports
 * the position through the player's position-changed event, after that frame's Update movement.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
	//
	//   Private Members
	//

	private Player mPlayer;
	private Transform mTransform;

	//
	//   Unity callbacks
	//

	void Awake()
	{
		// Cache ourselves for speed
		mPlayer = GetComponent<Player>();
		mTransform = transform;
	}

	void Start()
	{
		World world = null;
		Game.sInstance.RequestWorld(ref world);

		world.HandleStartPos += OnStartPos;
	}

	//
	//   Event responses
	//

	void OnStartPos(Vector3 inVector3)
	{
		mTransform.position = inVector3;

		// Be gone
		World world = null;

		Game.sInstance.RequestWorld(ref world);

		world.HandleStartPos -= OnStartPos;
	}

	void LateUpdate()
	{
		mPlayer.FirePositionChanged(mTransform.position);
	}
}
