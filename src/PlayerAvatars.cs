/*
 * Fills up to four player slots with each player's avatar sprite, name and formatted coin amount,
 * and hides the slots left without a player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerAvatars : MonoBehaviour
{
    public GameObject[] PlayerObjs;
    public Image[] AvatarImages;
    public Text[] NameTexts;
    public Text[] XuTexts;

    private static Sprite[] _avatarsSprites;

    public void Awake()
    {
        _avatarsSprites = AvatarSetting.GetSprites;
    }

    public void SetupPlayerAvatar(List<ThongTinNguoiChoi> players)
    {
        for (int i = 0; i < players.Count; i++)
        {
            // IdAvt indexes the sprite array loaded in Awake; a list longer than the slot arrays
            // throws.
            AvatarImages[i].sprite = _avatarsSprites[players[i].IdAvt];
            NameTexts[i].text = players[i].Ten;
            XuTexts[i].text = Util.MoneyToString(players[i].SoXu);
        }
        for (int i = players.Count; i < 4; i++)
        {
            PlayerObjs[i].SetActive(false);
        }
    }
}
