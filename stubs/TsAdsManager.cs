// Stand-in for TsAdsManager, the game's ad layer over AdMob, Chartboost and Unity Ads (an ad
// service): each call logs a line and shows no ad.
using UnityEngine;

public static class TsAdsManager
{
    public static void ShowAdmobInterstitial() => Debug.Log("TsAdsManager.ShowAdmobInterstitial");
    public static void InitializeAdmobInterstitial() => Debug.Log("TsAdsManager.InitializeAdmobInterstitial");
    public static void ShowChartboost() => Debug.Log("TsAdsManager.ShowChartboost");
    public static void ShowUnityAd() => Debug.Log("TsAdsManager.ShowUnityAd");
    public static void HideAdmob() => Debug.Log("TsAdsManager.HideAdmob");
}
