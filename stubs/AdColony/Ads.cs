// Stand-in for the AdColony SDK (an ad service, not rebuilt): configuration, ad requests and a
// shown video all answer on later frames. An ad requested with AdOptions (the pre/post popups of
// rewarded zones) grants its reward when the video ends. Tests may make requests fail.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
        internal bool Rewarded;
    }

    public static class Ads
    {
        public const float VideoSeconds = 3f;

        /// <summary>Test hook: false makes every ad request fail.</summary>
        public static bool Fill = true;

        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        /// <summary>Not an SDK member (Host.Reset): a fresh world is a new app start, whose SDK has
        /// no subscribers yet; without this every earlier world's adapters kept answering. The
        /// Fill test hook is left as it is.</summary>
        internal static void ResetStandIn()
        {
            OnConfigurationCompleted = null;
            OnRequestInterstitial = null;
            OnRequestInterstitialFailedWithZone = null;
            OnOpened = null;
            OnClosed = null;
            OnExpiring = null;
            OnRewardGranted = null;
        }

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            var zones = new List<Zone>();
            foreach (var id in zoneIds)
                zones.Add(new Zone { Identifier = id });
            Host.Post(() =>
            {
                if (OnConfigurationCompleted != null)
                    OnConfigurationCompleted(zones);
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            var fill = Fill;
            Host.Post(() =>
            {
                if (fill)
                {
                    if (OnRequestInterstitial != null)
                        OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId, Rewarded = adOptions != null });
                }
                else if (OnRequestInterstitialFailedWithZone != null)
                    OnRequestInterstitialFailedWithZone(zoneId);
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Console.WriteLine("ad: adcolony video " + ad.ZoneId);
            Host.Post(() =>
            {
                if (OnOpened != null)
                    OnOpened(ad);
            });
            Host.Post(() =>
            {
                if (ad.Rewarded && OnRewardGranted != null)
                    OnRewardGranted(ad.ZoneId, true, "Chip", 1);
                if (OnClosed != null)
                    OnClosed(ad);
            }, VideoSeconds);
        }
    }
}
