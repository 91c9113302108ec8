// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): the types the SDK's
// interface files in src name, and the interstitial that AdMobManager loads and shows (a shown
// one is logged). Tests may make loads fail.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        /// <summary>Test hook: false makes every load fail.</summary>
        public static bool Fill = true;

        private readonly string _adUnitId;
        private bool _loaded;
        private bool _destroyed;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            var fill = Fill;
            Host.Post(() => _loaded = fill && !_destroyed);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Console.WriteLine("ad: interstitial " + _adUnitId);
        }

        public void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }

    public class BannerView
    {
        public void Hide()
        {
            Console.WriteLine("ad: banner hidden");
        }
    }
}
