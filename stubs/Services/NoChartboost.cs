// Stand-in for the Chartboost ad service (nothing is sent anywhere, no ad is shown): a request writes one line.
using UnityEngine;

public class NoChartboost : MonoBehaviour {

	public static NoChartboost sInstance;

	void Awake () {
		sInstance = this;
	}

	public void ShowInterstitial () {
		System.Console.WriteLine("ads: interstitial asked for (none shown)");
	}
}
