// Stand-ins for the ad services AdsGol and HZManager (HeyZap): they only log that an ad would show.
using UnityEngine;

public class AdsGol
{
	public static AdsGol instance = new AdsGol();
	public void showAd() { Debug.Log("AdsGol: an ad would show"); }
}

public static class HZManager
{
	public static void showHZAd() { Debug.Log("HZManager: an ad would show"); }
}
