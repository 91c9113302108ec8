/*
 * Picks a betting action for a computer player in a Lieng round. Hit scores the hand through
 * GameRules.GetScore, then draws from the base class's rd to choose an action. The choices are UP
 * with amount -1, or TO with an amount of 0, or one, two or three times the table bet. The bet is
 * read through soTienCuoc at each use.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class AITan : Lieng.AIBase
{
    public AITan(Lieng.Enviroment env, int index) : base(env, index)
    {
    }
    /// <summary>
    /// Static, so _env must be static too; every AITan instance reads the same bet, and nothing is
    /// cached between reads.
    /// </summary>
    protected static long soTienCuoc
    {
        get
        {
            return _env.GetThongSoVanBai.SoTienCuoc;
        }
    }
    public override Lieng.HitType Hit(ObscuredVector3 bais)
    {
        int score = Lieng.GameRules.GetScore(bais);
        int roll;
        // Scores 1 to 6 use one draw split into five bands of 20; any other score, including 0 or
        // a negative one, takes the wider draw below.
        if (0 < score && score < 7)
        {
            roll = rd.Next(0, 100);
            if (roll < 20)
            {
                return new Lieng.HitType(Lieng.ActionHit.UP, -1);
            }
            else if (roll < 40)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, 0);
            }
            else if (roll < 60)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc);
            }
            else if (roll < 80)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 2);
            }
            else
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 3);
            }
        }
        else
        {
            // The upper bound is 120 rather than 100, so a roll of 100 or more matches none of the
            // five bands and leads to another draw.
            roll = rd.Next(0, 120);
            if (roll < 20)
            {
                return new Lieng.HitType(Lieng.ActionHit.UP, -1);
            }
            else if (roll < 40)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, 0);
            }
            else if (roll < 60)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc);
            }
            else if (roll < 80)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 2);
            }
            else if (roll < 100)
            {
                return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 3);
            }
            else
            {
                // Second draw with the same bands; a roll of 100 or more again falls through, this
                // time to a third draw.
                roll = rd.Next(0, 120);
                if (roll < 20)
                {
                    return new Lieng.HitType(Lieng.ActionHit.UP, -1);
                }
                else if (roll < 40)
                {
                    return new Lieng.HitType(Lieng.ActionHit.TO, 0);
                }
                else if (roll < 60)
                {
                    return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc);
                }
                else if (roll < 80)
                {
                    return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 2);
                }
                else if (roll < 100)
                {
                    return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 3);
                }
                else
                {
                    // Third and last draw; if it also reaches 100, no branch returns and control
                    // drops to the TAT_TAY return.
                    roll = rd.Next(0, 120);
                    if (roll < 20)
                    {
                        return new Lieng.HitType(Lieng.ActionHit.UP, -1);
                    }
                    else if (roll < 40)
                    {
                        return new Lieng.HitType(Lieng.ActionHit.TO, 0);
                    }
                    else if (roll < 60)
                    {
                        return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc);
                    }
                    else if (roll < 80)
                    {
                        return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 2);
                    }
                    else if (roll < 100)
                    {
                        return new Lieng.HitType(Lieng.ActionHit.TO, soTienCuoc * 3);
                    }
                }
            }
        }
        // Reached only from the wide-draw path, after three draws in a row land at 100 or more;
        // every band in the 1-to-6 path returns earlier.
        return new Lieng.HitType(Lieng.ActionHit.TAT_TAY, -1);
    }
}
