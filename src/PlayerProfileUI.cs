/*
 * Shows the player's avatar, name, level label and chip count from ObscuredPrefs values. It fills
 * them once at Start and again whenever GameEvents.ChangePlayerInfo fires. OnDestroy removes the
 * handler, so a destroyed panel gets no further updates.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Manager;

public class PlayerProfileUI : MonoBehaviour {

    // ảnh đại diện người chơi
    [SerializeField]
    private Image imageAvatar;

    // tên của người chơi
    [SerializeField]
    private Text textName;

    // đẳng cấp của người chơi
    [SerializeField]
    private Text textLevel;

    // số tiền người chơi
    [SerializeField]
    private Text textChip;

    private void Start()
    {
        GameEvents.ChangePlayerInfo += UpdateText;
        UpdateText();
    }

    private void UpdateText()
    {
        imageAvatar.sprite = AvatarSetting.GetSprite(ObscuredPrefs.GetInt("avatarIndex"));
        textName.text = ObscuredPrefs.GetString("playerName");
        // The level label and the chip text both come from the same playerXu value.
        textLevel.text = LevelManager.MoneyToLevelName(ObscuredPrefs.GetLong("playerXu"));
        // N0 adds group separators with no decimals, so 1234567 shows as 1,234,567 under a culture
        // that uses commas.
        textChip.text = ObscuredPrefs.GetLong("playerXu").ToString("N0");
    }

    private void OnDestroy()
    {
        GameEvents.ChangePlayerInfo -= UpdateText;
    }
}
