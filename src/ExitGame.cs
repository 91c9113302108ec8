/*
 * Shows confirmation dialogs before leaving. ThoatMenuStart first asks for a rating when the
 * played-game counter in ObscuredPrefs has reached Const.SoVanBaiChoiDeReview and the rate_us
 * switch is still on, and each path through its dialogs can reach an exit prompt that fades out
 * and quits. ThoatPlay asks whether to go home and fades back to the previous level. Every
 * displayed text comes from a LeanLocalization key.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;
using CodeStage.AntiCheat.ObscuredTypes;

public class ExitGame : MonoBehaviour
{
    public void ThoatMenuStart()
    {
        if (ObscuredPrefs.GetInt("SoVanDaChoi") >= Const.SoVanBaiChoiDeReview && Switcher.Get("rate_us"))
        {
            // The three callbacks match the Ok, NO and LATER buttons in order. Ok and NO turn
            // rate_us off, which fails the condition above on later calls, while LATER leaves it
            // on.
            NotiBoard.Instance.OpenNoti3(
                LeanLocalization.GetTranslationText("RATE_US"),
                "Ok",
                LeanLocalization.GetTranslationText("NO"),
                LeanLocalization.GetTranslationText("LATER"),
                delegate
                {
                    Switcher.Set("rate_us", false);
                    // Opens the market details page for this app's identifier, then still asks
                    // whether to exit.
                    Application.OpenURL("market://details?id=" + Application.identifier);

                    NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("EXIT"),
                    delegate
                    {
                        ScreenFaderSingleton.Instance.FadeAndQuitApplication();
                    },
                    null);
                },
                delegate
                {
                    Switcher.Set("rate_us", false);
                    NotiBoard.Instance.OpenNoti2(
                        LeanLocalization.GetTranslationText("REPORT_US"),
                        delegate
                        {
                            // Accepting opens the localized report link and shows no exit prompt;
                            // declining moves on to the exit prompt.
                            Application.OpenURL(LeanLocalization.GetTranslationText("REPORT_LINK"));
                        },
                        delegate
                        {
                            NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("EXIT"),
                            delegate
                            {
                                ScreenFaderSingleton.Instance.FadeAndQuitApplication();
                            },
                            null);
                        }
                    );
                },
                delegate
                {
                    NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("EXIT"),
                    delegate
                    {
                        ScreenFaderSingleton.Instance.FadeAndQuitApplication();
                    },
                    null);
                });
        }
        else
        {


            NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("EXIT"),
            delegate
            {
                ScreenFaderSingleton.Instance.FadeAndQuitApplication();
            },
            null);
        }
    }

    public void ThoatPlay()
    {
        NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("HOME_NOTI"), 
            delegate
            {
                ScreenFaderSingleton.Instance.FadeAndLoadPreviousLevel();
            },
            null);
    }
}
