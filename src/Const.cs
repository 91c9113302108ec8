/*
 * Game-wide tuning values and colours are held as static fields, most of them wrapped in the
 * anti-cheat obscured types so the numbers are not kept as plain values in memory.
 */
using UnityEngine;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

public static class Const {
    public static ObscuredBool ThanhDebug = false;
    public static ObscuredFloat UpDownLaBai = 0.3f;
    public static ObscuredFloat ThoiGianUpDownLaBai = 0.1f;
    public static ObscuredFloat ThoiGianPhatBai = 0.3f;
    public static ObscuredFloat ThoiGianChangeXu = 2f;
    public static ObscuredFloat ThoiGianChiaBai = 0.1f;
    public static ObscuredFloat ThoiGianSaveGame = 2f;
    public static ObscuredFloat ThoiGianChoAI = 2.5f;
    /// <summary>
    /// Static fields initialise in textual order, so this reads the value assigned just above: 2.5
    /// / 3 gives about 0.833. Moving the field above it would change that result.
    /// </summary>
    public static ObscuredFloat ThoiGianTuaAI = ThoiGianChoAI / 3;
    public static ObscuredFloat ThoiGianPhanUng = 1f;
    public static ObscuredFloat HienThiBai_X = 1.15f;
    public static ObscuredFloat ScaleSizeLaBai = 1.7f;
    public static ObscuredFloat ScaleSizeLaBai_DaDanh = 1.5f;
    public static ObscuredFloat RadianCoinAroundMiddle = 5f;
    public static ObscuredInt Max_AllIn = 10;
    public static ObscuredInt SoVanBaiChoiDeReview = 30;

    /// <summary>
    /// A Color32 channel of 210 becomes about 0.82 once it is converted to a Color.
    /// </summary>
    public static Color BoiDenLaBai_Nhat = new Color32(210, 210, 210, 255);
    public static Color BoiDenLaBai_Dam = new Color32(100, 100, 100, 255);
    public static Color MauTrongSuot = new Color32(255, 255, 255, 0);
    public static Color MauDoXepHang = new Color32(255, 81, 84, 255);
    public static Color MauXamXepHang = new Color32(210, 210, 210, 170);

    /// <summary>
    /// The German culture groups thousands with dots, so 1234567 formatted with N0 shows as
    /// 1.234.567.
    /// </summary>
    public static CultureInfo CultureXu = CultureInfo.CreateSpecificCulture("de-DE");

    public static ObscuredBool PlayGamesDebugLogsEnabled = false;
}
