// Stand-in for the achievement service (nothing is sent anywhere): one object per achievement id (its
// name); reports write one line, and what was achieved is kept in PlayerPrefs across scenes and runs.
using UnityEngine;
using System.Globalization;

public class NoAchievement : MonoBehaviour {

	private const string kPrefsKeyPrefix = "NoAchievement.";

	private bool mIsAchieved;

	public bool isAchieved {
		get {
			return mIsAchieved;
		}
	}

	void Awake () {
		mIsAchieved = PlayerPrefs.GetInt(kPrefsKeyPrefix + gameObject.name, 0) == 1;
	}

	/// <summary>
	/// Reports progress in percent; 100 marks the achievement achieved.
	/// </summary>
	public void Report (double inPercent) {
		System.Console.WriteLine("achievement: " + gameObject.name + " <- " + inPercent.ToString(CultureInfo.InvariantCulture) + "%");
		if (inPercent >= 100.0) {
			mIsAchieved = true;
			PlayerPrefs.SetInt(kPrefsKeyPrefix + gameObject.name, 1);
			PlayerPrefs.Save();
		}
	}
}
