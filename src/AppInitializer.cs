using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


/// <summary>
/// Starts the Google Mobile Ads SDK once, when this component's Start runs.
/// </summary>
public class AppInitializer : MonoBehaviour
{
    private BannerView bannerView;

    // Use this for initialization
    public void Start()
    {

        string appId = "YOUR_ADMOB_APP_ID";
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

    }
}
