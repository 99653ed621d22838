using UnityEngine;

public class PlayerItemImpact : MonoBehaviour
{
	//
	//   Private Members
	//

	private bool mIsFuelOn;

	//
	//   Unity callbacks
	//

	void Awake()
	{
		Player player = GetComponent<Player>();

		player.HandleItemEnter += OnItemEnter;
		player.HandleFuelOff += OnFuelOff;
		player.HandleFuelOn += OnFuelOn;
	}

	//
	//   Event responses
	//

	void OnFuelOn()
	{
		mIsFuelOn = true;
	}

	void OnFuelOff()
	{
		mIsFuelOn = false;
	}

	/// <summary>
	/// Picks particles by state: flame while fueled, rock while sliding.
	/// </summary>
	void OnItemEnter(Item inItem)
	{
		float fuel = 0.0f;

		// Only show those items that add fuel
		inItem.RequestFuel(ref fuel);
		// Items that give no fuel show no effect.
		if (fuel == 0.0f)
		{
			return;
		}

		if (mIsFuelOn)
		{
			// Show the flame if we are flying and hit something
			GetComponent<Player>().FireFireParticles();
		}
		else
		{
			// Show a rock if we are sliding and hitting something
			GetComponent<Player>().FireRockParticles();
		}
	}
}
