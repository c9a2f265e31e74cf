// Stand-in for the mobile ads SDK and for the game's own ad scripts, which are ad services too:
// nothing is shown, what was asked for is recorded and printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string initializedAppId;

        public static void Initialize(string appId)
        {
            initializedAppId = appId;
            Console.WriteLine("Mobile ads SDK started for " + appId);
        }
    }

    public class BannerView { }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsShown;

    public void ShowAdMobInterstitial()
    {
        interstitialsShown++;
        print("Interstitial ad shown");
    }
}

public class AdManager : MonoBehaviour { }
