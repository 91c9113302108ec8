using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// AdMob interstitials between rounds, and the banner view.
/// </summary>
public class AdMobManager : Singleton<AdMobManager>
{
    private const string InterstitialUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";

    private InterstitialAd _interstitial;
    private BannerView _bannerView;

    public void LoadInterstitial()
    {
        if (_interstitial != null)
            _interstitial.Destroy();
        _interstitial = new InterstitialAd(InterstitialUnitId);
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the interstitial when one is loaded, then loads the next.
    /// </summary>
    public void ShowInterstitial()
    {
        if (_interstitial != null && _interstitial.IsLoaded())
        {
            _interstitial.Show();
            LoadInterstitial();
        }
    }

    public void HideBanner()
    {
        if (_bannerView != null)
            _bannerView.Hide();
    }
}
