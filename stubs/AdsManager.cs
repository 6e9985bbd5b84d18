// Stand-in for the game's ad service (Unity Ads and AdMob): shows no ad, it says on the console
// which ad would be shown.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    // An interstitial, from Unity Ads first, else AdMob.
    public void ShowUnityAdmob()
    {
        Console.WriteLine("ad: interstitial, Unity Ads then AdMob");
    }

    // An interstitial, from AdMob first, else Unity Ads.
    public void ShowAdmobUnity()
    {
        Console.WriteLine("ad: interstitial, AdMob then Unity Ads");
    }

    public void ShowBannerAtBottom()
    {
        Console.WriteLine("ad: banner at the bottom");
    }
}
