/*
 * Maps a coin balance to a level index through ascending money thresholds. That index selects the
 * bet options, a random balance inside a level's band, and a localized level name. XuLyLevelUp
 * compares the stored "playerXu" balance with the stored "level". When they differ it saves the
 * new level, shows a notification, and calls the up or down callback and then the common one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using System;
using UnityEngine;

class LevelManager
{
    /// <summary>
    /// One row of three bet amounts per level. Only rows 0 to 9 are reachable through MoneyToLevel.
    /// </summary>
    private static readonly ObscuredLong[,] _money_bet = new ObscuredLong[,]{
        { 2, 5, 10 },
        { 5, 10, 20 },
        { 10, 20, 50 },
        { 20, 50, 100 },
        { 50, 100, 200 },
        { 100, 200, 500 },
        { 200, 500, 1000 },
        { 500, 1000, 2000 },
        { 1000, 2000, 5000 },
        { 2000, 5000, 10000 },
        { 5000, 10000, 20000 },
    };
    /// <summary>
    /// Upper bounds, each exclusive, of levels 0 to 9. A balance below 6000 is level 0.
    /// </summary>
    static ObscuredLong[] _Money_Level = new ObscuredLong[]{
        6000L, 23200L, 90300L, 455500L, 1625000L, 6272000L, 31400000L, 140150000L, 845180000L, 3098600000L,
    };
	
	
	
    public LevelManager()
    {
    }

    /// <summary>
    /// Returns the first index whose threshold exceeds the balance. 6000 gives 1, and any balance
    /// at or above the last threshold stays at 9.
    /// </summary>
    public static int MoneyToLevel(ObscuredLong money)
    {
        for (int i = 0; i < _Money_Level.Length; i++)
        {
            if (money < _Money_Level[i])
            {
                return i;
            }
        }
        return _Money_Level.Length - 1;
    }
	
	
    public static string MoneyToLevelName(ObscuredLong money)
    {
        int level = MoneyToLevel(money);
        return LeanLocalization.GetTranslationText("LEVEL_" + level);
    }

    /// <summary>
    /// Returns the new level's name prefixed with "+" or "-", or an empty string when the level is
    /// unchanged.
    /// </summary>
    public static string CheckLevelUp(ObscuredLong money, int levelNow)
    {
        var levelToCheck = MoneyToLevel(money);
        if (levelNow < levelToCheck)
        {
            return "+" + LeanLocalization.GetTranslationText("LEVEL_" + levelToCheck);
        }
        else if (levelNow > levelToCheck)
        {
            return "-" + LeanLocalization.GetTranslationText("LEVEL_" + levelToCheck);
        }
        return string.Empty;
    }

    public static ObscuredLong RandomMoneyAtLevel(int level)
    {
        // Level 0 draws from 200 up to 6000. Any other level draws between the previous threshold
        // and its own, so the level must lie between 0 and 9.
        return (long)UnityEngine.Random.Range(level > 0 ? (long)_Money_Level[level - 1] : 200L, (long)_Money_Level[level]);
    }

    public static ObscuredLong[] GetMoneyBet(ObscuredLong money)
    {
        var level = MoneyToLevel(money);
        var arrBet = new ObscuredLong[3];
        arrBet[0] = _money_bet[level, 0];
        arrBet[1] = _money_bet[level, 1];
        arrBet[2] = _money_bet[level, 2];
        return arrBet;
    }

    public static void XuLyLevelUp(System.Action act = null, System.Action actUp = null, System.Action actDown = null)
    {
        string mess = LevelManager.CheckLevelUp(ObscuredPrefs.GetLong("playerXu"), PlayerPrefs.GetInt("level"));
        if (mess != string.Empty)
        {
            // The sign is read and then stripped, so the notification shows only the level name.
            var state = mess[0];
            mess = mess.Remove(0, 1);
            // The stored level is updated before any notification or callback runs.
            PlayerPrefs.SetInt("level", LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu")));
            PlayerPrefs.Save();
            if (state == '+')
            {
                NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("LEVEL_UP") + " \n<color=#ffa500ff>" + mess + "</color>", LeanLocalization.GetTranslationText("CONGRATULATION"));
                if (actUp != null)
                {
                    actUp.Invoke();
                }
            }
            else
            {
                NotiBoard.Instance.OpenNoti(LeanLocalization.GetTranslationText("LEVEL_DOWN") + " \n <color=#ffa500ff>" + mess + "</color>", LeanLocalization.GetTranslationText("AWW"));
                if (actDown != null)
                {
                    actDown.Invoke();
                }
            }
            if (act != null)
            {
                act.Invoke();
            }
        }

    }
}
