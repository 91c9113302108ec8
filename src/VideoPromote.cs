/*
 * Offers a rewarded ad after a round. With a set chance it clones a clickable prompt under
 * CanvasObj and loops a ticking sound; a click starts the ad through AdVideoManager. The reward
 * event then doubles the win or waives the loss through RealPlay, based on typePromote, and the
 * finished event closes the prompt. The prompt object and the filling, reward and done flags are
 * static, so all instances share them. Awake subscribes to both ad events and OnDestroy
 * unsubscribes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;
using CodeStage.AntiCheat.ObscuredTypes;
using Manager;

public enum TypePromoteVideo
{
    MakeMoney,
    DoubleBet,
    DoubleWin,
    DecreaseLose
}

public class VideoPromoteManager : MonoBehaviour
{

    public GameObject VideoPrefab;
    public GameObject CanvasObj;
    /// <summary>
    /// Becomes true when a prompt is shown and false in FillingDone; OnAdFinished closes the prompt
    /// only while this flag is true.
    /// </summary>
    public static bool isFillingVideo = false;
    static bool isRewarded = false;
    private static GameObject videoObjUnique;
    static bool hadDoubleBet = false;
    RealPlay _realPlay;
    public TypePromoteVideo typePromote = TypePromoteVideo.DoubleBet;
    public float speedShow = 0.2f;

    /// <summary>
    /// These percentages are compared with a roll from 0 to 98. A value of 80 lets 80 of the 99
    /// outcomes pass, and 20 lets 20 pass.
    /// </summary>
    private int probalityDouble = 80;
    private int probalityLose = 20;

    public static bool IsRewarded
    {
        get { return isRewarded; }
    }

    void Awake()
    {
        _realPlay = GetComponent<RealPlay>();
        AdVideoManager.Instance.OnAdRewarded += OnAdRewarded;
        AdVideoManager.Instance.OnAdFinished += OnAdFinished;
    }

    public static bool isDone = true;

    //Nhan doi thuong sau ket thuc van
    public bool ShowEndGamePromoteWin()
    {
        // When kieuChoi is 1 the method returns before clearing isRewarded. Otherwise it clears
        // the flag, so IsRewarded cannot carry over from an earlier offer.
        if (ObscuredPrefs.GetInt("kieuChoi") == 1) return false;
        isRewarded = false;
        // Random.Range on ints excludes the upper bound, so chance runs from 0 to 98. A roll of 79
        // shows the offer, and a roll of 80 returns false.
        var chance = UnityEngine.Random.Range(0, 99);
        if (chance >= probalityDouble) return false;
        return ShowPromoteVideo(TypePromoteVideo.DoubleWin);
    }

    //Mien thua sau khi thua van
    public bool ShowEndGamePromoteLose()
    {
        if (ObscuredPrefs.GetInt("kieuChoi") == 1) return false;
        isRewarded = false;
        var chance = UnityEngine.Random.Range(0, 99);
        if (chance >= probalityLose) return false;
        return ShowPromoteVideo(TypePromoteVideo.DecreaseLose);
    }


    public void ShowVideo(TypePromoteVideo type)
    {
        AdVideoManager.Instance.PlayAdVideo(type);
    }

    void ChangeText(string t)
    {
        // Changes the Text under VideoPrefab before ShowPromoteVideo clones it, so the clone
        // carries the new label.
        var text = VideoPrefab.GetComponentInChildren<Text>();
        text.text = t;
    }

    private bool ShowPromoteVideo(TypePromoteVideo type)
    {
        // If no ad is ready, the method requests a load and returns false, so nothing is shown
        // this time.
        if (AdVideoManager.Instance.IsReady())
        {
            FillVideoComponent._speedFill = speedShow;
            typePromote = type;
            // Only DoubleWin and DecreaseLose set the label; any other type keeps whatever text
            // VideoPrefab last had.
            switch (type)
            {
                case TypePromoteVideo.DoubleWin:
                    ChangeText(LeanLocalization.GetTranslationText("DOUBLE_REWARD"));
                    break;
                case TypePromoteVideo.DecreaseLose:
                    ChangeText(LeanLocalization.GetTranslationText("EXEMPT"));
                    break;
            }

            // Keeps a single prompt at a time by destroying any earlier one still referenced
            // before cloning.
            if (videoObjUnique != null) Destroy(videoObjUnique);
            videoObjUnique = Instantiate(VideoPrefab);
            videoObjUnique.transform.SetParent(CanvasObj.transform);
            isFillingVideo = true;

            // The lambda captures type, so a click plays this offer's ad. It reads the static
            // videoObjUnique only when clicked, so it acts on whichever prompt is current at that
            // moment.
            videoObjUnique.GetComponent<Button>().onClick.AddListener(() =>
            {
                isDone = false;
                ShowVideo(type);
                videoObjUnique.GetComponent<Button>().enabled = false;
                videoObjUnique.GetComponent<Animator>().speed = 0;
                videoObjUnique.GetComponent<Button>().enabled = false;
                Audio.Instance.Stop();
                CallDisAppearAnimation();
            });

            Audio.Instance.PlayAudioRepeat("TikTok");

            return true;
        }
        else
        {
            AdVideoManager.Instance.LoadAd();
            return false;
        }
    }

    /// <summary>
    /// Sets isDone even when no prompt is showing; the prompt is closed only if filling is still in
    /// progress.
    /// </summary>
    void OnAdFinished(object sender, EventArgs args)
    {
        isDone = true;
        if (!isFillingVideo) return;
        FillingDone();
    }

    void OnAdRewarded(object sender, EventArgs args)
    {
        isRewarded = true;
        isDone = true;
        // Uses the last offered type stored in typePromote. MakeMoney and DoubleBet grant nothing
        // here.
        switch (typePromote)
        {
            case TypePromoteVideo.MakeMoney:
                break;
            case TypePromoteVideo.DoubleBet:
                break;
            case TypePromoteVideo.DoubleWin:
                _realPlay.NhanDoiXu();
                break;
            case TypePromoteVideo.DecreaseLose:
                _realPlay.MienThuaXu();
                break;
        }
    }

    /// <summary>
    /// Clears videoObjUnique without destroying the object, so a later ShowPromoteVideo will not
    /// destroy the prompt while it plays its disappear animation.
    /// </summary>
    private static void CallDisAppearAnimation()
    {
        if (videoObjUnique != null)
        {
            videoObjUnique.GetComponent<Animator>().speed = 1;
            videoObjUnique.GetComponent<Animator>().Play("DisAppear");
            videoObjUnique = null;
        }
    }

    public static void FillingDone()
    {
        Debug.Log("Filling Done: " + isFillingDone);
        isFillingVideo = false;
        CallDisAppearAnimation();
        Audio.Instance.PlayAudio("Ding");
    }

    public static bool isFillingDone
    {
        get { return !isFillingVideo; }
    }

    void OnDestroy()
    {
        // Errors from unsubscribing are swallowed, so destruction continues even if
        // AdVideoManager.Instance throws.
        try
        {
            AdVideoManager.Instance.OnAdFinished -= OnAdFinished;
            AdVideoManager.Instance.OnAdRewarded -= OnAdRewarded;
        }
        catch (Exception)
        {
        }
    }
}
