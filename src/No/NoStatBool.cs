using UnityEngine;

/// <summary>
/// A bool kept in PlayerPrefs under mKey as 0 or 1. Stats that wake with a key load themselves;
/// stats built at run time set their fields and then call Init.
/// </summary>
public class NoStatBool : MonoBehaviour {

	public delegate void OnBool (bool inBool);
	public event OnBool HandleStatChanged;

	public string mKey;
	/// <summary>
	/// Kept for the stat's settings only: the value is stored plain.
	/// </summary>
	public bool mIsEncrypted;
	public bool mInitialBool;

	private bool mValue;

	public bool value {
		get {
			return mValue;
		}
	}

	void Awake () {
		if (!string.IsNullOrEmpty(mKey)) {
			Init();
		}
	}

	/// <summary>
	/// Loads the saved value, or the initial one when nothing is saved yet.
	/// </summary>
	public void Init () {
		if (PlayerPrefs.HasKey(mKey)) {
			mValue = PlayerPrefs.GetInt(mKey) != 0;
		}
		else {
			mValue = mInitialBool;
		}
	}

	/// <summary>
	/// Sets and keeps the value; with inSave the prefs are written out at once.
	/// </summary>
	public void SetStat (bool inValue, bool inSave) {
		mValue = inValue;
		PlayerPrefs.SetInt(mKey, mValue ? 1 : 0);
		if (inSave) {
			PlayerPrefs.Save();
		}

		if (HandleStatChanged != null) {
			HandleStatChanged(mValue);
		}
	}

	/// <summary>
	/// Back to the initial value, saved.
	/// </summary>
	public void Reset () {
		SetStat(mInitialBool, true);
	}
}
