// Stand-in for the game's ad plug-ins (AdMob, Chartboost and Unity Ads through TsAdsManager, and the AdMob
// rewarded video): no ad network here, so each prints what it would show.
using UnityEngine;

public static class TsAdsManager
{
	public static void ShowAdmobInterstitial()
	{
		Debug.Log("[AdMob] shows an interstitial");
	}

	public static void InitializeAdmobInterstitial()
	{
		Debug.Log("[AdMob] loads an interstitial");
	}

	public static void ShowChartboost()
	{
		Debug.Log("[Chartboost] shows an interstitial");
	}

	public static void ShowUnityAd()
	{
		Debug.Log("[Unity Ads] shows an interstitial");
	}

	public static void HideAdmob()
	{
		Debug.Log("[AdMob] banner hidden");
	}
}

public class RewardedVideo : MonoBehaviour
{
	bool loaded;

	public void RequestRewardBasedVideo()
	{
		loaded = true;
		Debug.Log("[AdMob] rewarded video loaded");
	}

	public void showAdmobRewardedVideo()
	{
		Debug.Log(loaded ? "[AdMob] shows the rewarded video" : "[AdMob] no rewarded video loaded");
		loaded = false;
	}
}
