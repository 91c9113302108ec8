/*
 * Match settings (player count, bet and level) are read once at construction, from ObscuredPrefs
 * "soNguoiChoi" and "moneyBet" and from the level that LevelManager derives from the saved
 * "playerXu". They stay read-only afterwards. The field initializers are replaced by both
 * constructors.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ThongSoVanBai
{
    private ObscuredInt _soNguoiChoi = 4;
    private ObscuredLong _soTienCuoc = 100;
    private ObscuredInt _level = 0;

    public ThongSoVanBai()
    {
        _soNguoiChoi = ObscuredPrefs.GetInt("soNguoiChoi");
        _soTienCuoc = ObscuredPrefs.GetLong("moneyBet");
        _level = LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
    }

    public ThongSoVanBai(int soNguoiChoi)
    {
        // The player count comes from the caller instead of prefs. The bet and level still come
        // from prefs.
        _soNguoiChoi = soNguoiChoi;
        _soTienCuoc = (ObscuredLong)ObscuredPrefs.GetLong("moneyBet");
        _level = (ObscuredInt)LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
    }

    public ObscuredInt SoNguoiChoi
    {
        get => _soNguoiChoi;
    }

    public ObscuredLong SoTienCuoc
    {
        get => _soTienCuoc;
    }

    public ObscuredInt Level
    {
        get => _level;
    }
}
