/*
 * Wraps the AdColony SDK behind interstitial and reward ad interfaces. CreateAd configures the SDK
 * with an app id and two zone ids, then subscribes to its callbacks. Once configuration reports
 * zones, the adapter marks itself initialised and requests an ad for each zone. The Ads
 * dictionary, keyed by zone id, holds the ready ad for each zone: callbacks set or clear entries,
 * and IsLoaded and PlayAd read them. Closing an ad clears its entry and requests new ads, so zones
 * are refilled after each show.
 */
using System;
using System.Collections.Generic;
using AdColony;
using UnityEngine;
using UnityEngine.Events;

namespace MyAd
{
    class AdcolonyAdapter : IAdNetwork,IInterstitialAdNetwork,IRewardAdNetwork
    {
        /// <summary>
        /// Set only when configuration completes with at least one zone; it is never reset.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Each private event starts with an empty delegate, so the callbacks can raise it without
        /// a null check even when nobody has subscribed.
        /// </summary>
        private event EventHandler<EventArgs> OnAdClosedHandler = delegate {};
        private event EventHandler<EventArgs> OnAdFailedToLoadHandler = delegate {};
        private event EventHandler<EventArgs> OnAdLeavingApplicationHandler = delegate {};
        private event EventHandler<EventArgs> OnAdLoadedHandler = delegate {};
        private event EventHandler<EventArgs> OnAdOpeningHandler = delegate {};
        private event EventHandler<EventArgs> OnAdRewardedHandler = delegate {};
        private event EventHandler<EventArgs> OnAdStartedHandler = delegate {};
        private event EventHandler<EventArgs> OnAdSkippingHandler = delegate {};
        private event EventHandler<EventArgs> OnAdLimitedHandler = delegate {};

        /// <summary>
        /// Zone id to ready ad. A null value means the zone has nothing to show: the request
        /// failed, or the ad expired, opened or closed.
        /// </summary>
        private Dictionary<string, InterstitialAd> Ads = new Dictionary<string, InterstitialAd>();
        /// <summary>
        /// Index 0 is the interstitial zone and index 1 the reward zone. Config overwrites both
        /// before any request is made.
        /// </summary>
        string[] zoneIds = new[] { "YOUR_ADCOLONY_DEFAULT_INTERSTITIAL_ZONE_ID", "YOUR_ADCOLONY_DEFAULT_REWARD_ZONE_ID" };
        string appId = "YOUR_ADCOLONY_DEFAULT_APP_ID";
        /// <summary>
        /// Call this once: each call subscribes another set of lambdas, so every SDK callback would
        /// then run once per call.
        /// </summary>
        public void CreateAd()
        {
            Config();
            RegisterForAdsCallbacks();
        }

        private void Config()
        {
            zoneIds = new[] { "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID","YOUR_ADCOLONY_REWARD_ZONE_ID" };
            // Debug builds replace only the interstitial zone; the reward zone stays the same.
            if (Debug.isDebugBuild)
            {
                zoneIds[0] = "YOUR_ADCOLONY_DEBUG_ZONE_ID";
            }
            appId = "YOUR_ADCOLONY_APP_ID";
            var option = new AppOptions();
            option.UserId = DeviceUniqueIdentifier.Id;
            option.AdOrientation = AdOrientationType.AdColonyOrientationAll;
            AdColony.Ads.Configure(appId,option,zoneIds);
        }
        /// <summary>
        /// The public events forward add and remove to the private fields, so the adapter's
        /// callbacks can raise them directly.
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed
        {
            add { OnAdClosedHandler += value; }
            remove { OnAdClosedHandler -= value; }
        }
 
        public event EventHandler<EventArgs> OnAdFailedToLoad
        {
            add { OnAdFailedToLoadHandler += value; }
            remove { OnAdFailedToLoadHandler -= value; }
        }
 
        public event EventHandler<EventArgs> OnAdLeavingApplication
        {
            add { OnAdLeavingApplicationHandler += value; }
            remove { OnAdLeavingApplicationHandler -= value; }
        }
 
        public event EventHandler<EventArgs> OnAdLoaded
        {
            add { OnAdLoadedHandler += value; }
            remove { OnAdLoadedHandler -= value; }
        }
 
        public event EventHandler<EventArgs> OnAdOpening
        {
            add { OnAdOpeningHandler += value; }
            remove { OnAdOpeningHandler -= value; }
        }

        public event EventHandler<EventArgs> OnAdRewarded
        {
            add { OnAdRewardedHandler += value; }
            remove { OnAdRewardedHandler -= value; }
        }

        public event EventHandler<EventArgs> OnAdStarted
        {
            add { OnAdStartedHandler += value; }
            remove { OnAdStartedHandler -= value; }
        }

        public event EventHandler<EventArgs> OnAdSkipping
        {
            add { OnAdSkippingHandler += value; }
            remove { OnAdSkippingHandler -= value; }
        }
        public event EventHandler<EventArgs> OnAdLimited
        {
            add { OnAdLimitedHandler += value; }
            remove { OnAdLimitedHandler -= value; }
        }

        void RegisterForAdsCallbacks()
        {
            AdColony.Ads.OnRequestInterstitial += ad =>
            {
                Ads[ad.ZoneId] = ad;
                UnityEngine.Debug.Log("Adcocnoly request complete: " + ad.ZoneId);
            };

            // Asks for a fresh ad in the same zone and clears the entry, so PlayAd cannot pick the
            // expiring ad. The entry stays null until OnRequestInterstitial stores the
            // replacement.
            AdColony.Ads.OnExpiring += ad =>
            {
                AdColony.Ads.RequestInterstitialAd(ad.ZoneId, null);
                Ads[ad.ZoneId] = null;
                UnityEngine.Debug.Log("Adcocnoly ad expiring: " + ad.ZoneId);
            };

            AdColony.Ads.OnRewardGranted += (zoneId, success, name, amount) =>
            {
                OnAdRewardedHandler(this,EventArgs.Empty);
                UnityEngine.Debug.Log("Adcocnoly rewarded");
            };

            // Clearing the entry on open stops PlayAd and IsLoaded from seeing an ad that is
            // already showing.
            AdColony.Ads.OnOpened += ad =>
            {
                Ads[ad.ZoneId] = null;
                OnAdStartedHandler(this,EventArgs.Empty);
                UnityEngine.Debug.Log("Adcocnoly openad: " + ad.ZoneId);
            };

            // LoadAd with no argument re-requests every zone whose entry is missing or null, which
            // includes the zone just cleared. OnAdRewarded is raised only when the closed ad's
            // zone equals zoneIds[0], and OnAdClosed is raised last.
            AdColony.Ads.OnClosed += ad =>
            {
                Ads[ad.ZoneId] = null;
                LoadAd();
                if (ad.ZoneId == zoneIds[0])
                {
                    OnAdRewardedHandler(this, EventArgs.Empty);
                }
                UnityEngine.Debug.Log("Adcocnoly closead: " + ad.ZoneId);
                OnAdClosedHandler(this, EventArgs.Empty);
            };

            AdColony.Ads.OnRequestInterstitialFailedWithZone += zoneId =>
            {
                Ads[zoneId] = null;
                UnityEngine.Debug.Log("Adcocnoly request failed: " + zoneId);
            };

            // A null or empty zone list runs Config again, which calls Configure again, and isInit
            // stays false. Otherwise the adapter is marked ready and both zones are filled.
            AdColony.Ads.OnConfigurationCompleted += zones =>
            {
                if (zones == null || zones.Count <= 0)
                {
                    Config();
                }
                else
                {
                    isInit = true;
                    LoadAd();
                    UnityEngine.Debug.Log("Adcocnoly config complete!");
                }
            
            };
        }
        

        public void CreateInterstitialAd()
        {
            UnityEngine.Debug.Log("Create Interstitial: " + zoneIds[0]);
            AdColony.Ads.RequestInterstitialAd(zoneIds[0], null);
        }

        /// <summary>
        /// The reward request turns off both popups, while the interstitial request passes null
        /// options.
        /// </summary>
        public void CreateRewardAd()
        {
            var opt = new AdOptions();
            opt.ShowPrePopup = false;
            opt.ShowPostPopup = false;
            AdColony.Ads.RequestInterstitialAd(zoneIds[1],opt);
            UnityEngine.Debug.Log("Create Interstitial: " + zoneIds[1]);
        }

        /// <summary>
        /// Returns true if any zone has a ready ad, without saying which one. For example, a ready
        /// reward ad alone makes this true.
        /// </summary>
        public bool IsLoaded()
        {
            foreach (var ad in Ads)
            {
                if (ad.Value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsInit()
        {
            return isInit;
        }

        /// <summary>
        /// An empty argument refills missing or null zones, reward zone first. Any other value is
        /// requested directly as a zone id with no options, and no Ads entry is checked.
        /// </summary>
        public void LoadAd(string adUnitId = "")
        {
            if (adUnitId != string.Empty)
            {
                AdColony.Ads.RequestInterstitialAd(adUnitId,null);
            }
            else
            {
                if(!Ads.ContainsKey(zoneIds[1])|| Ads[zoneIds[1]]==null)
                    CreateRewardAd();
                if (!Ads.ContainsKey(zoneIds[0])|| Ads[zoneIds[0]] == null)
                    CreateInterstitialAd();
            }
        }

        /// <summary>
        /// Shows at most one ad, the first non-null entry in dictionary enumeration order. Nothing
        /// happens when no zone has a ready ad.
        /// </summary>
        public void PlayAd()
        {
            foreach (var ad in Ads)
            {
                if (ad.Value != null)
                {
                    AdColony.Ads.ShowAd(ad.Value);
                    break;
                }
            }
        }
    }
}
