using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under mKey. Stats that wake with a key load themselves; stats built
/// at run time set their fields and then call Init.
/// </summary>
public class NoStatInt : MonoBehaviour {

	public delegate void OnInt (int inInt);
	public event OnInt HandleStatChanged;

	public string mKey;
	/// <summary>
	/// Kept for the stat's settings only: the value is stored plain.
	/// </summary>
	public bool mIsEncrypted;
	public int mInitialInt;

	private int mValue;

	public int value {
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
			mValue = PlayerPrefs.GetInt(mKey);
		}
		else {
			mValue = mInitialInt;
		}
	}

	public void SetStat (int inValue) {
		SetStat(inValue, false);
	}

	/// <summary>
	/// Sets and keeps the value; with inSave the prefs are written out at once.
	/// </summary>
	public void SetStat (int inValue, bool inSave) {
		mValue = inValue;
		PlayerPrefs.SetInt(mKey, mValue);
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
		SetStat(mInitialInt, true);
	}
}
