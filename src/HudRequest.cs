/*
 * Answers the "/Game" object's Hud requests by writing this object's Hud into the ref argument.
 */
using UnityEngine;

public class HudRequest : MonoBehaviour {

	private Hud mHud;

	private void Awake () {
		mHud = GetComponent<Hud>();
		transform.Find ("/Game").GetComponent<Game>().HandleHudRequest += OnHudRequest;
	}

	private void OnHudRequest (ref Hud inHud) {
		inHud = mHud;
	}
}
