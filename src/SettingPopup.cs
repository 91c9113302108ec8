/*
 * Opens the privacy policy page, or a report page whose address comes from the localized
 * REPORT_LINK text, in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using UnityEngine.EventSystems;

public class SettingPopup : MonoBehaviour
{
    public void OpenPolicy() {
        Application.OpenURL("http://gamestudio.example/privacy-policy");
    }

    public void OpenReport()
    {
        Application.OpenURL(LeanLocalization.GetTranslationText("REPORT_LINK"));
    }
}
