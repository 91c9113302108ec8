/*
 * Declares the Lieng enums ActionHit, EnviromentType and VanBaiState, each numbered from zero in
 * declaration order, so VanBaiState.None is 0.
 */
namespace Lieng
{
    public enum ActionHit
    {
        UP,
        TO,
        TAT_TAY,
        THEO,
        WAIT
    }

    public enum EnviromentType
    {
        TestAI,
        Play
    }

    public enum VanBaiState
    {
        None,
        BatDau,
        ChiaBai,
        ChoLat,
        Lat,
        KetThuc
    }
}
