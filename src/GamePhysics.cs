/*
 * Sets global physics gravity to mGravity along y on wake-up, which applies to the whole scene.
 */
using UnityEngine;

public class GamePhysics : MonoBehaviour 
{
	public float mGravity = -9.8f;
	
	public GamePhysics()
	{
	}
	
	void Awake()
	{
		Physics.gravity = new Vector3(0, mGravity, 0);
	}
}
