using UnityEngine;

public static class NoUtil {

	/// <summary>
	/// Frees what the last scene left behind, before the next one loads.
	/// </summary>
	public static void Cleanup () {
		System.GC.Collect();
	}

	/// <summary>
	/// Puts a comma every three digits from the right: "12345" gives "12,345".
	/// </summary>
	public static string GetComaSeperatedValue (string inValue) {
		string result = "";
		int count = 0;
		for (int i = inValue.Length - 1; i >= 0; i--) {
			if (count == 3) {
				result = "," + result;
				count = 0;
			}
			result = inValue[i] + result;
			count++;
		}

		return result;
	}
}
