// Stand-in for the analytics service (nothing is sent anywhere): each logged event writes one line.
using UnityEngine;
using System.Collections.Generic;

public class NoMetrics : MonoBehaviour {

	public static NoMetrics sInstance;

	void Awake () {
		sInstance = this;
	}

	public static void LogEvent (string inName, bool inIsTimed) {
		System.Console.WriteLine("metrics: event " + inName + (inIsTimed ? " (timed)" : ""));
	}

	public static void EndTimedEvent (string inName) {
		System.Console.WriteLine("metrics: end of timed event " + inName);
	}

	public static void LogEventWithParameters (string inName, Dictionary<string, string> inParameters, bool inIsTimed) {
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in inParameters) {
			pairs.Add(pair.Key + "=" + pair.Value);
		}
		System.Console.WriteLine("metrics: event " + inName + " {" + string.Join(", ", pairs) + "}" + (inIsTimed ? " (timed)" : ""));
	}

	/// <summary>
	/// The step-wide range that holds the value: (1234, 1000) gives "1000-1999", (5, 1000) gives
	/// "0-999".
	/// </summary>
	public static string GetStringValueRange (int inValue, int inStep) {
		int low = inValue / inStep * inStep;
		return low + "-" + (low + inStep - 1);
	}
}
