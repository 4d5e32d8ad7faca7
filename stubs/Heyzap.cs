// Stand-in for the Heyzap ad SDK: there is no ad network here; showing an interstitial writes one line to the log.
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { }
}

public static class HZInterstitialAd {
	public static void fetch(string adTag) { }
	public static void show(string adTag) => Debug.Log("Heyzap: an interstitial ad was shown");
}
