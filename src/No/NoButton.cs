using UnityEngine;

/// <summary>
/// A tappable button that also keeps an on/off toggle, flipped on every tap.
/// </summary>
public class NoButton : MonoBehaviour {

	public delegate void OnAction ();
	public event OnAction HandleButtonTriggered;

	private bool mIsToggleOn;

	public bool isToggleOn {
		get {
			return mIsToggleOn;
		}
	}

	public void SetToggle (bool inIsOn) {
		mIsToggleOn = inIsOn;
	}

	/// <summary>
	/// A tap: the toggle flips first, so listeners read the new state.
	/// </summary>
	void OnMouseDown () {
		mIsToggleOn = !mIsToggleOn;
		FireButtonTriggered();
	}

	private void FireButtonTriggered () {
		if (HandleButtonTriggered != null) {
			HandleButtonTriggered();
		}
	}
}
