/*
 * Drives the profile popup: builds one tile per avatar sprite, highlights the tile the player
 * picks, and on save stores the name and the chosen sprite's index in obscured prefs. On a first
 * run, saving also shows a welcome notice. Confirming it grants the starting balance and clears
 * the first-run switch. The popup closes once both a name and an avatar are set, and player-info
 * listeners are then notified.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;
using CodeStage.AntiCheat.Detectors;

public class SelectAvatarManager : MonoBehaviour {
    public Text Button;

    public InputField inputName;

    public GameObject contentElement;

    public GameObject avatarElement;

    public GameObject borderAvatarElement;

    private Sprite avatarChoosen;

    private GameObject lastAvatarElement;

    private static SelectAvatarManager _instance;

    /// <summary>
    /// Found lazily as a fallback; Awake normally sets it first.
    /// </summary>
    public static SelectAvatarManager Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SelectAvatarManager>();
                if (_instance == null) {
                    Debug.LogError(string.Format("Try to get CheckClick Instance but it don't have!"));
                }
            }
            return _instance;
        }
    }

    private Config.Parameters _parameter = new Config.Parameters();
    private void Awake() {
        _instance = this;
        borderAvatarElement.SetActive(false);
        inputName.text = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("playerName");

        Button.text = LeanLocalization.GetTranslationText("START");

        var sprites = AvatarSetting.GetSprites;

        foreach (Sprite avatarSprite in sprites) {
            // With worldPositionStays false, the tile keeps its prefab layout under the content
            // parent, and its scale is then reset to one.
            var element = Instantiate(avatarElement, contentElement.transform, false);
            element.GetComponent<Image>().sprite = avatarSprite;
            element.transform.localScale = Vector3.one;
            // The first tile becomes the previous selection, so SetAvatar always has a tile to
            // restore, even on the very first pick.
            if (lastAvatarElement == null) {
                lastAvatarElement = element;
            }
            element.SetActive(true);
        }
    }

    public void SetAvatar(GameObject element) {
        // A repeat click on the selected tile is ignored only after a sprite has been chosen. The
        // first click on the first tile still goes through, because avatarChoosen is null.
        if (lastAvatarElement == element && avatarChoosen != null) {
            return;
        }

        avatarChoosen = element.GetComponent<Image>().sprite;
        // Alpha 150 dims the selected tile to about 59% opacity, and the previously selected tile
        // is restored to full opacity.
        element.GetComponent<Image>().color = new Color32(255, 255, 255, 150);
        if (lastAvatarElement != element) {
            lastAvatarElement.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        lastAvatarElement = element;

        borderAvatarElement.transform.localPosition = element.transform.localPosition;
        // Moving the border last among its siblings draws it over the tiles.
        borderAvatarElement.transform.SetAsLastSibling();
        borderAvatarElement.SetActive(true);
    }

    public void SaveAvatar() {
        // The name is saved before the avatar is checked, so a non-empty name persists even when
        // no avatar is picked.
        if (inputName.text != string.Empty) {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("playerName", inputName.text);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }
        else {
            NotiBoard.Instance.FadeText(LeanLocalization.GetTranslationText("NAME_EMPTY"));
            return;
        }

        if (avatarChoosen != null) {
            var sprites = AvatarSetting.GetSprites;
            for (int i = 0; i < sprites.Length; i++) {
                // The index is found by matching the chosen sprite against the list; if nothing
                // matches, no index is written.
                if (sprites[i] == avatarChoosen) {
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("avatarIndex", i);
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
                    break;
                }
            }
            if (Switcher.Get("first_run")) {
                NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("FIRST_TIME") + " " + _parameter.FirstSalary + " Chip", LeanLocalization.GetTranslationText("CONGRATULATION"),
                            () => {
                                // This sets the balance to the starting amount rather than adding
                                // to it, and it runs only when the notice is confirmed.
                                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("playerXu", _parameter.FirstSalary);
                                Switcher.Set("first_run", false);
                                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
                                GameEvents.ChangePlayerInfo.Raise();
                            }
                            );
            }
            // The popup is hidden at once, before the welcome notice is confirmed.
            this.gameObject.SetActive(false);
        }
        else {
            NotiBoard.Instance.FadeText(LeanLocalization.GetTranslationText("SELECT_AVATAR"));
            return;
        }
        // Listeners are told after every successful save; on a first run they are told again once
        // the grant is confirmed.
        GameEvents.ChangePlayerInfo.Raise();
    }
}
