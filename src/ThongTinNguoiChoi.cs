/*
 * Holds a player's coins, name and avatar id as obscured values. The coins never go below 0: both
 * the constructor and ThemXu clamp them. Setting Ten or IdAvt, or calling ThemXu, invokes
 * ChangeHandler through ActionExt.Raise.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class ThongTinNguoiChoi
{
    private ObscuredLong _soXu = 0;
    private ObscuredString _ten = string.Empty;
    private ObscuredInt _idAvt = 0;

    public System.Action ChangeHandler;

    public ThongTinNguoiChoi(long xu, string ten, int id)
    {
        _soXu = xu;
        _ten = ten;
        _idAvt = id;
        if (_soXu < 0) _soXu = 0;
    }

    public long SoXu
    {
        get => _soXu;
    }

    public string Ten { get => _ten;
        set
    {
        _ten = value;
        ActionExt.Raise(ChangeHandler);
    }}

    public int IdAvt { get => _idAvt;
        set
    {
        _idAvt = value;
        ActionExt.Raise(ChangeHandler);
    }}

    /// <summary>
    /// A negative value spends coins. For example, 300 coins followed by ThemXu(-500) leaves 0, not
    /// -200.
    /// </summary>
    public void ThemXu(long value)
    {
        _soXu += value;
        if (_soXu < 0) _soXu = 0;
        ActionExt.Raise(ChangeHandler);
    }

    
}
