/*
 * Defines internal ad network contracts. IAdNetwork joins the interstitial and reward interfaces
 * and adds lifecycle events plus create, load, readiness and play methods. Because they are
 * internal, these interfaces are visible only inside their own assembly.
 */
using System;

namespace MyAd
{
    /// <summary>
    /// An implementer must also supply CreateInterstitialAd, CreateRewardAd and the OnAdRewarded
    /// event, which come from the two base interfaces.
    /// </summary>
    internal interface IAdNetwork : IInterstitialAdNetwork, IRewardAdNetwork
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdStarted;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        event EventHandler<EventArgs> OnAdSkipping;

        event EventHandler<EventArgs> OnAdLimited;

        void CreateAd();

        void LoadAd(string adUnitId = "");

        bool IsLoaded();

        bool IsInit();

        void PlayAd();
    }

    internal interface IInterstitialAdNetwork
    {
        void CreateInterstitialAd();
    }

    internal interface IRewardAdNetwork
    {
        event EventHandler<EventArgs> OnAdRewarded;

        void CreateRewardAd();
    }
}
