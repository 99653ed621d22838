using UnityEngine;

public static class NoUtil {

	/// <summary>
	/// Frees what the last scene left behind, before the next one loads.
	/// </summary>
	public static void Cleanup () {
		System.GC.Collect();
	}

	/// <summary>
	/// Puts a comma every three digits from the right: "12345" gives "12,345". A leading minus
	/// sign is kept in front.
	/// </summary>
	public static string GetComaSeperatedValue (string inValue) {
		string sign = "";
		string digits = inValue;
		if (digits.StartsWith("-")) {
			sign = "-";
			digits = digits.Substring(1);
		}

		string result = "";
		int count = 0;
		for (int i = digits.Length - 1; i >= 0; i--) {
			if (count == 3) {
				result = "," + result;
				count = 0;
			}
			result = digits[i] + result;
			count++;
		}

		return sign + result;
	}
}
