/*
 * Gives an item a point value from mPointIndex, clamped to 0..9, so index 4 means 50; entering
 * adds those points to the Game.
 */
using UnityEngine;

public class ItemPoints : MonoBehaviour {

	public int mPointIndex;
	private static readonly int[] kPoints = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

	private void Awake () {
		mPointIndex = Mathf.Clamp (mPointIndex, 0, kPoints.Length - 1);

		Item item = GetComponent<Item>();
		item.HandleEnter += OnEnter;
		item.HandlePointsRequest += OnPointsRequest;
	}

	private void OnPointsRequest (ref int inInt) {
		inInt = kPoints[mPointIndex];
	}

	private void OnEnter () {
		Game.sInstance.FireAddPoints (kPoints[mPointIndex]);
	}
}
