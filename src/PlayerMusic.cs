/*
 * Starts the "Music" sound when the player leaves the launch item and stops it when the player
 * brakes.
 */
using UnityEngine;

public class PlayerMusic : MonoBehaviour
{
	//
	//   Unity Callbacks
	//

	void Awake()
	{
		Player player = GetComponent<Player>();

		player.HandleLaunchExit += OnLaunchExit;
		player.HandleBrake += OnBrake;
	}

    //
	//   Event responses
    //

	void OnBrake()
	{
		NoSoundManager.sInstance.Stop("Music");
	}

	void OnLaunchExit()
	{
		NoSoundManager.sInstance.Play("Music");
	}
}
