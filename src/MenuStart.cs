/*
 * Sets up the start menu: resets audio, plays a looping background track picked by the local hour,
 * and shows the localized title object, swapping it whenever the language changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Lean.Localization;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Script.Audio;

public class MenuStart : MonoBehaviour {
    private GameObject currentTitle;

    private AudioSource AudioBackground;

    private void Awake() {
        // This subscription is removed in OnDestroy; otherwise the event would keep calling into a
        // destroyed menu.
        LeanLocalization.OnLocalizationChanged += ChangeTitle;
        Singleton<Manager.Audio>.Instance.ResetSound();
        PlayBackgroundMusic();
        ChangeTitle();
    }

    private void ChangeTitle() {
        // The old title is hidden before the new one is shown, so only one language's title is
        // visible.
        if (currentTitle != null) {
            currentTitle.SetActive(false);
        }

        // The explicit cast throws if the translation object exists but is not a GameObject.
        currentTitle = (GameObject) LeanLocalization.GetTranslationObject("TITLE");

        if (currentTitle != null) {
            currentTitle.SetActive(true);
        }
    }

    private void PlayBackgroundMusic() {
        // Uses the first AudioSource found in the scene.
        AudioBackground = FindObjectOfType<AudioSource>();
        var now = System.DateTime.Now;
        int hour = now.Hour;
        string timeOfDay = "morning";

        // Hours 0–11 pick morning, 12–16 afternoon and 17–23 night; for example, 16:59 counts as
        // afternoon.
        if (hour < 12) {
            timeOfDay = "morning";
        }
        else if (hour < 17) {
            timeOfDay = "afternoon";
        }
        else {
            timeOfDay = "night";
        }

        Background backgroundTracks = Background.GetBackground();
        AudioBackground.clip = Resources.Load<AudioClip>(backgroundTracks.GetBackgroundAudioUrl(timeOfDay));
        AudioBackground.loop = true;
        AudioBackground.Play();
    }

    public void OpenSolroDorMarket() {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");
    }

    private void OnDestroy() {
        LeanLocalization.OnLocalizationChanged -= ChangeTitle;
    }
}
