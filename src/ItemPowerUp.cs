/*
 * Gives each pooled power-up item one of fire, water or wind and shows the matching visual.
 * Activation draws an unused slot from a nine-entry table, three slots per type, shared by every
 * ItemPowerUp. At game start, the stored count for that type drops by one; if the count is zero or
 * missing, the item becomes kNone and shows no visual.
 */
using UnityEngine;

public class ItemPowerUp : MonoBehaviour {

	public enum Type {
		kNone = 0,
		kFire,
		kWater,
		kWind
	};

	private static readonly Type[] kTypes = { Type.kFire, 
											  Type.kFire, 
											  Type.kFire,
											  Type.kWater, 
											  Type.kWater, 
											  Type.kWater,
											  Type.kWind, 
											  Type.kWind, 
											  Type.kWind };

	private static bool[] sIsTypeUsed;
	private GameObject mFireGo;
	private GameObject mWaterGo;
	private GameObject mWindGo;
	private Type mType;

	private void Awake () {
		// Every Awake clears the shared flags, so each newly created power-up resets the draws for
		// all of them.
		if (sIsTypeUsed == null) {
			sIsTypeUsed = new bool[kTypes.Length];
		}

		for (int i = 0; i < sIsTypeUsed.Length; i++) {
			sIsTypeUsed[i] = false;
		}

		Item item = GetComponent<Item>();
		item.HandleActivate += OnActivate;
		item.HandlePowerUpTypeRequest += OnPowerUpTypeRequest;

		mFireGo = transform.FindChild ("Vis/Fire").gameObject;
		mFireGo.SetActive (false);

		mWaterGo = transform.FindChild ("Vis/Water").gameObject;
		mWaterGo.SetActive (false);

		mWindGo = transform.FindChild ("Vis/Wind").gameObject;
		mWindGo.SetActive (false);
	}

	private void Start () {
		Game.sInstance.HandleGameStart += OnGameStart;
	}

	private void OnGameStart () {
		NoStatInt useCount = null;
		Stats stats = null;
		Game.sInstance.RequestStats (ref stats);

		switch(mType) {

		case Type.kFire:
			stats.RequestIntStat ("PowerUpCountFire", ref useCount);
			break;

		case Type.kWater:
			stats.RequestIntStat ("PowerUpCountWater", ref useCount);
			break;

		case Type.kWind:
			stats.RequestIntStat ("PowerUpCountWind", ref useCount);
			break;

		}

		// A count is spent only when one is left: 2 becomes 1 and the type stays, while 0 turns
		// the item into kNone.
		if (useCount != null && useCount.value > 0) {
			useCount.SetStat (useCount.value - 1, true);
		} else {
			mType = Type.kNone;
		}

		switch(mType) {

		case Type.kFire:
			mFireGo.SetActive (true);
			break;

		case Type.kWater:
			mWaterGo.SetActive (true);
			break;

		case Type.kWind:
			mWindGo.SetActive (true);
			break;

		}
	}

	private void OnPowerUpTypeRequest (ref Type inType) {
		inType = mType;
	}

	private void OnActivate () {
		NoProbabilityDeck probabilityDeck = new NoProbabilityDeck (sIsTypeUsed.Length, 1.0f);
		int index = 0;

		// If every index drawn is already used, mType keeps its previous value.
		for (int i = 0; i < sIsTypeUsed.Length; i++) {
			index = probabilityDeck.GetCard(true);
			if (sIsTypeUsed[index] == false) {
				sIsTypeUsed[index] = true;
				mType = kTypes[index];
				break;
			}
		}
	}
}
