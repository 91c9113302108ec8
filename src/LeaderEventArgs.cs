/*
 * Event data that says which leaderboard property changed, together with the entry's rank at that
 * moment and the board type.
 */
using System;

public class LeaderEventArgs : EventArgs
{
    public string ChangeType { get; set; }

    public long Rank { get; set; }

    public TypeLeader LeaderType { get; set; }

    public LeaderEventArgs(long rank ,string changeType, TypeLeader leaderType)
    {
        this.Rank = rank;
        this.ChangeType = changeType;
        this.LeaderType = leaderType;
    }
}
