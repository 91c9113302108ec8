/*
 * Wraps one ad network adapter chosen by name and passes create, load, play and status calls
 * straight through to it. The constructor picks UnityAdAdapter for "Unity" and AdcolonyAdapter
 * otherwise. It then subscribes to every adapter event and re-raises each one through the
 * wrapper's event of the same name, so callers subscribe here rather than to the adapter. Each
 * event starts with an empty handler, so re-raising never meets a null delegate.
 */
using System;

namespace MyAd {
    public class MyAdNetwork : IAdNetwork, IInterstitialAdNetwork, IRewardAdNetwork {
        private IAdNetwork network;
        /// <summary>
        /// Holds the name passed to the constructor, even when an unknown name fell back to
        /// Adcolony.
        /// </summary>
        private String Type = "Adcolony";

        public event EventHandler<EventArgs> OnAdClosed = (a, b) => { };
        public event EventHandler<EventArgs> OnAdFailedToLoad = (a, b) => { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = (a, b) => { };
        public event EventHandler<EventArgs> OnAdLoaded = (a, b) => { };
        public event EventHandler<EventArgs> OnAdOpening = (a, b) => { };
        public event EventHandler<EventArgs> OnAdRewarded = (a, b) => { };
        public event EventHandler<EventArgs> OnAdStarted = (a, b) => { };
        public event EventHandler<EventArgs> OnAdSkipping = (a, b) => { };
        public event EventHandler<EventArgs> OnAdLimited = (a, b) => { };

        public MyAdNetwork(String typeNetwork) {
            switch (typeNetwork) {
                case "Unity":
                    network = new UnityAdAdapter();
                    break;
                case "Adcolony":
                    network = new AdcolonyAdapter();
                    break;
            }

            // Unknown names fall back to Adcolony; its events are forwarded like any other.
            if (network == null) {
                network = new AdcolonyAdapter();
            }
            // Must run after network is assigned, because it subscribes to the adapter's events.
            AddHandle();

            Type = typeNetwork;
        }

        public void CreateAd() {
            network.CreateAd();
        }

        public void CreateInterstitialAd() {
            network.CreateInterstitialAd();
        }

        public void CreateRewardAd() {
            network.CreateRewardAd();
        }

        public bool IsLoaded() {
            return network.IsLoaded();
        }

        /// <summary>
        /// When no id is given, an empty string is passed to the adapter.
        /// </summary>
        public void LoadAd(String adUnitId = "") {
            network.LoadAd(adUnitId);
        }

        public void PlayAd() {
            network.PlayAd();
        }

        /// <summary>
        /// Each forwarder reads the wrapper's event at the moment it is raised, so handlers added
        /// after construction still receive adapter events.
        /// </summary>
        private void AddHandle() {
            network.OnAdLoaded += (object sender, EventArgs args) => { OnAdLoaded(sender, args); };
            network.OnAdFailedToLoad += (object sender, EventArgs args) => { OnAdFailedToLoad(sender, args); };
            network.OnAdOpening += (object sender, EventArgs args) => { OnAdOpening(sender, args); };
            network.OnAdStarted += (object sender, EventArgs args) => { OnAdStarted(sender, args); };
            network.OnAdRewarded += (object sender, EventArgs args) => { OnAdRewarded(sender, args); };
            network.OnAdClosed += (object sender, EventArgs args) => { OnAdClosed(sender, args); };
            network.OnAdLeavingApplication +=
                (object sender, EventArgs args) => { OnAdLeavingApplication(sender, args); };
            network.OnAdSkipping += (object sender, EventArgs args) => { OnAdSkipping(sender, args); };
            network.OnAdLimited += (object sender, EventArgs args) => { OnAdLimited(sender, args); };
        }

        public bool IsInit() {
            return network.IsInit();
        }
    }
}
