/*
 * Restores the saved language by clicking the matching button when enabled. Select stores a chosen
 * language in ObscuredPrefs and applies it to Lean Localization.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class InputLanguage : MonoBehaviour
{
    public Button English;
    public Button VietNam;

    private void OnEnable()
    {
        switch (ObscuredPrefs.GetString("language"))
        {
            case "english":
                English.onClick.Invoke();
                break;
            case "vietnamese":
                VietNam.onClick.Invoke();
                break;
            // Any other or missing value falls back to the Vietnamese button.
            default:
                VietNam.onClick.Invoke();
                break;
        }
    }

    public void Select(string value)
    {
        ObscuredPrefs.SetString("language", value);
        ObscuredPrefs.Save();
        Lean.Localization.LeanLocalization.CurrentLanguage = value;
    }
}
