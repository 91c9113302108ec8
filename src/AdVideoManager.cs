/*
 * Plays rewarded video ads through a singleton that owns up to two ad network wrappers, with
 * Adcolony first and Unity second. A play request stores the video type and shows the first
 * wrapper in list order that reports a loaded ad. If none is ready and the type is MakeMoney, it
 * shows a loading board, checks connectivity and polls until an ad loads, then retries the
 * request. Wrapper events feed the shared OnAdRewarded and OnAdFinished events. _watchingVideo
 * blocks overlapping plays and forceStop lets the loading board cancel the polling loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using Lean.Localization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;


public class AdVideoManager : MonoBehaviour {
    /// <summary>
    /// Set by each play request and read when the reward arrives, so the reward follows the most
    /// recent request.
    /// </summary>
    private TypePromoteVideo typeVideo;
    public static AdVideoManager Instance;
    /// <summary>
    /// True from the moment an ad is shown until a reward, skip, limit, close or leave event. While
    /// it is set, new play requests are ignored and reward events are honoured.
    /// </summary>
    private bool _watchingVideo;
    /// <summary>
    /// Set by StopPlay to cancel the ReLoadAd polling loop. It is cleared when an ad actually
    /// starts or when the loop ends.
    /// </summary>
    private bool forceStop;

    /// <summary>
    /// Empty handlers keep both events non-null, so the wrapper callbacks can invoke them directly
    /// without a null check.
    /// </summary>
    public AdVideoManager() {
        OnAdRewarded += (a, b) => { };
        OnAdFinished += (a, b) => { };
    }

    public event EventHandler<EventArgs> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdFinished;

    /// <summary>
    /// Seconds of budget that ReLoadAd spends polling before it gives up.
    /// </summary>
    private float timeInit = 15f;
    private Config.Parameters _parameter = new Config.Parameters();

    private List<MyAd.MyAdNetwork> ListNetwork = new List<MyAd.MyAdNetwork>();

    /// <summary>
    /// Two calls fill the list with Adcolony and then Unity.
    /// </summary>
    void Awake() {
        AddNetworkQueue();
        AddNetworkQueue();
        if (Instance == null) {
            Instance = this;
        } else {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }
    }

    /// <summary>
    /// Creates the wrapper and its ad, then subscribes to its events. The position in the list sets
    /// playback priority.
    /// </summary>
    public void AddNetwork(string nameNetwork) {
        MyAd.MyAdNetwork n = new MyAd.MyAdNetwork(nameNetwork);
        n.CreateAd();
        ListNetwork.Add(n);
        HandleResultCallBack(n);
    }

    /// <summary>
    /// Picks the network from the current count: 0 gives Adcolony, 1 gives Unity, and 2 or more
    /// adds nothing.
    /// </summary>
    public void AddNetworkQueue() {
        var type = "Adcolony";
        switch (ListNetwork.Count) {
            case 0:
                type = "Adcolony";
                break;
            case 1:
                type = "Unity";
                break;
            default:
                return;
        }

        AddNetwork(type);
    }

    /// <summary>
    /// Checks every wrapper rather than stopping at the first loaded one. The AddNetworkQueue call
    /// adds nothing once both networks exist.
    /// </summary>
    public bool IsReady() {
        bool anyLoaded = false;
        foreach (var n in ListNetwork) {
            if (n.IsLoaded()) {
                anyLoaded = true;
            }
        }

        AddNetworkQueue();
        return anyLoaded;
    }

    public void LoadAd() {
        foreach (var n in ListNetwork) {
            n.LoadAd();
        }
    }

    public void SwitchGame() {
    }

    public void PlayAdVideo(int type) {
        PlayAdVideo((TypePromoteVideo) type);
    }

    public void PlayAdVideo(TypePromoteVideo type) {
        typeVideo = type;
        PlayIfAvailable();
    }

    private void PlayIfAvailable() {
        if (_watchingVideo) {
            return;
        }

        // Wrappers are tried in list order, so when both have an ad loaded, Adcolony is played.
        if (IsReady()) {
            foreach (var n in ListNetwork) {
                if (n.IsLoaded()) {
                    n.PlayAd();
                    _watchingVideo = true;
                    forceStop = false;
                    return;
                }
            }
        }

        // Only MakeMoney shows the loading board and retries; other types silently do
        // nothing when no ad is ready.
        if (typeVideo != TypePromoteVideo.MakeMoney) {
            return;
        }

        // Closing the loading board calls StopPlay, which makes a running ReLoadAd exit without
        // playing.
        NotiBoard.Instance.OpenLoading((() => { StopPlay(); }));
        CheckNetworkAvailable((() => { StartCoroutine(ReLoadAd()); }),
            () => {
                NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("MUST_HAVE_CONNECT"), null
                );
            });
    }

    private void CheckNetworkAvailable(System.Action success, System.Action failed) {
        StartCoroutine(Util.checkInternetConnection((value) => {
            if (value) {
                success.Invoke();
            } else {
                failed.Invoke();
            }
        }));
    }

    /// <summary>
    /// Example: with timeInit at 15 and a frame delta near 0.016, each pass subtracts about 0.516
    /// and waits 0.5 s. That gives roughly 30 passes, about 15 s, before the failure notice.
    /// </summary>
    private IEnumerator ReLoadAd() {
        LoadAd();
        float timeWatch = timeInit;
        float timeWait = 0.5f;
        while (!IsReady()) {
            if (forceStop) {
                break;
            }

            timeWatch -= Time.deltaTime + timeWait;
            if (timeWatch < 0) {
                NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("VIDEO_RETRY"),
                    LeanLocalization.GetTranslationText("FAILED"), null);
                yield break;
            }

            yield return new WaitForSeconds(timeWait);
        }

        // Reached either when an ad became ready or when StopPlay cancelled the wait.
        NotiBoard.Instance.CloseLoading();

        if (!forceStop) {
            // Goes through PlayAdVideo again, so the _watchingVideo guard and the loaded check
            // both apply once more.
            PlayAdVideo(typeVideo);
        }

        forceStop = false;
    }

    private void HandleResultCallBack(MyAd.MyAdNetwork n) {
        // Only honoured while _watchingVideo is set. Clearing it afterwards means a repeated
        // reward event for the same play pays nothing.
        n.OnAdRewarded += (object sender, EventArgs args) => {
            if (_watchingVideo) {
                OnRewardedHandle();
                OnAdRewarded(sender, args);
                OnAdFinished(sender, args);
                _watchingVideo = false;
            }
        };
        n.OnAdSkipping += (object sender, EventArgs args) => {
            Debug.Log("The ad was skipped before reaching the end.");
            NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("VIDEO_SKIPPED"),
                LeanLocalization.GetTranslationText("IMPORTANT_NOTICE"), null);
            OnAdFinished(sender, args);
            _watchingVideo = false;
        };

        n.OnAdLimited += (object sender, EventArgs args) => {
            NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("VIDEO_ERROR"),
                LeanLocalization.GetTranslationText("IMPORTANT_NOTICE"), null);
            Debug.LogError("The ad failed to be shown.");
            OnAdFinished(sender, args);
            _watchingVideo = false;
        };
        n.OnAdLoaded += (object sender, EventArgs args) => { };
        // Unlike the other finishing handlers, this one leaves _watchingVideo unchanged.
        n.OnAdFailedToLoad += (object sender, EventArgs args) => { OnAdFinished(sender, args); };
        n.OnAdOpening += (object sender, EventArgs args) => { };
        n.OnAdStarted += (object sender, EventArgs args) => { };
        n.OnAdClosed += (object sender, EventArgs args) => {
            OnAdFinished(sender, args);
            _watchingVideo = false;
        };
        n.OnAdLeavingApplication += (object sender, EventArgs args) => {
            OnAdFinished(sender, args);
            _watchingVideo = false;
        };
    }

    /// <summary>
    /// Every reward increments the saved timeWatchVideo counter. Only MakeMoney adds VideoSalary to
    /// playerXu, saves it and raises ChangePlayerInfo. Its level-up check runs when the notice's
    /// callback is invoked.
    /// </summary>
    private void OnRewardedHandle() {
        ObscuredPrefs.SetFloat("timeWatchVideo", ObscuredPrefs.GetFloat("timeWatchVideo") + 1);
        ObscuredPrefs.Save();
        switch (typeVideo) {
            case TypePromoteVideo.MakeMoney:
                NotiBoard.Instance.OpenNoti(
                    LeanLocalization.GetTranslationText("WATCHED") + " " +
                    _parameter.VideoSalary.ToString("N0", Const.CultureXu) + " Chip", () => {
                        LevelManager.XuLyLevelUp(null, () => {
                            Instantiate(
                                Resources.Load("Particles/Levelup")
                            );
                        }, null);
                    });
                ObscuredPrefs.SetLong("playerXu",
                    ObscuredPrefs.GetLong("playerXu") + _parameter.VideoSalary);
                ObscuredPrefs.Save();
                GameEvents.ChangePlayerInfo.Raise();
                break;
            case TypePromoteVideo.DoubleBet:
                break;
            case TypePromoteVideo.DoubleWin:
                break;
            case TypePromoteVideo.DecreaseLose:
                break;
        }
    }

    /// <summary>
    /// Only sets a flag, which ReLoadAd reads on its next pass.
    /// </summary>
    public void StopPlay() {
        forceStop = true;
    }
}
