/// <summary>
/// Declares three global enums, LoaiSort, MatchState and TypeLeader, each numbered from zero in
/// declaration order.
/// </summary>
public enum LoaiSort
{
    TangDan,
    Phom
}

public enum MatchState
{
    ChiaBai,
    Cuoc,
    CuocXong,
    KetThuc
}

public enum TypeLeader
{
    MyRank,
    Top
}
