using System;

/// <summary>
/// Describes which leaderboard property changed, with the row rank at the time.
/// </summary>
public class LeaderEventArgs : EventArgs
{
    public string ChangeType { get; set; }

    public long Rank { get; set; }

    public TypeLeader LeaderType { get; set; }

    public LeaderEventArgs(long rank ,string type, TypeLeader leaderType)
    {
        this.Rank = rank;
        this.ChangeType = type;
        this.LeaderType = leaderType;
    }
}
