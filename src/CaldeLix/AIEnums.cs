/*
 * Declares the CaldeLix enums ActionType and GenderAI. Members have no explicit values and number
 * from zero in declaration order, so reordering them changes the integer each one converts to.
 */
namespace CaldeLix
{
    public enum ActionType
    {
        ChatHang,
        ChatHangDe,
        ChatBaiDe,
        DotCong,
        AnTrang,
        ThoiHang,
        TaoCoHang,
        NanQua,
        VoDoi,
        ChoQua,
        BaBichDanhTruoc,
        NhatDanhTruoc,
        KinhNgac,
        Thang,
        WinOwner,
        WinEnemy,
        CallOwner,
        CallEnemy,
        FoldOwner,
        FoldEnemy,
        RaiseCaoEnemy,
        RaiseThapEnemy,
        RaiseOwner
    }

    public enum GenderAI
    {
        Nam,
        Nu
    }
}
