/*
 * Keeps one leaderboard entry's rank, coins, name, ids and avatar, and copies each change onto
 * child UI elements of MyObject. Each property setter does nothing when the value is unchanged.
 * Otherwise it stores the value and passes a LeaderEventArgs, built with the rank at that moment,
 * to OnLeaderChange. OnLeaderChange then updates the matching child Text or Image through
 * l_LeaderChanged. MyObject must be assigned before the properties are set, because changes made
 * while it is null are stored but never shown later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoard
{
    public GameObject MyObject;

    public TypeLeader type = TypeLeader.Top;

    private int avatarID;

    private long rank;

    private long playerXu;

    private string displayName;

    private string userId;

    private string fbId;

    private Sprite avatar;

    public LeaderBoard()
    {
        // A value of -1 means rank and coins are not set yet. Because the setters compare against
        // it, a first assignment of -1 fires no update.
        playerXu = -1;
        rank = -1;
        displayName = string.Empty;
        userId = string.Empty;
        fbId = string.Empty;
        avatar = null;
        MyObject = null;
    }

    public int AvatarID
    {
        get => avatarID;

        set
        {
            if (avatarID != value)
            {
                avatarID = value;
                OnLeaderChange(new LeaderEventArgs(rank, "avatarID", type));
            }
        }
    }

    public long PlayerXu
    {
        get { return playerXu; }
        set
        {
            if (playerXu != value)
            {
                playerXu = value;
                OnLeaderChange(new LeaderEventArgs(rank, "playerXu",type));
            }
        }
    }

    public string DisplayName
    {
        get => displayName;

        set
        {
            if (displayName != value)
            {
                displayName = value;
                OnLeaderChange(new LeaderEventArgs(rank, "displayName",type));
            }
        }
    }

    public string UserId
    {
        get => userId;

        set
        {
            if (userId != value)
            {
                userId = value;
                OnLeaderChange(new LeaderEventArgs(rank, "userId",type));
            }
        }
    }

    public Sprite Avatar
    {
        get => avatar;

        set
        {
            if (avatar != value)
            {
                avatar = value;
                OnLeaderChange(new LeaderEventArgs(rank, "avatar",type));
            }
        }
    }

    public long Rank
    {
        get => rank;
        set
        {
            if (rank != value)
            {
                rank = value;
                // The rank field is already updated at this point, so the event carries the new
                // rank.
                OnLeaderChange(new LeaderEventArgs(rank, "rank",type));
            }
        }
    }

    public event EventHandler<LeaderEventArgs> Change;

    protected virtual void OnLeaderChange(LeaderEventArgs e)
    {
        // Without a bound UI object there is nothing to refresh, so the change is dropped.
        if (MyObject == null) return;
        l_LeaderChanged(this, e);
    }

    void l_LeaderChanged(object sender, LeaderEventArgs e)
    {
        // The rank is cast to int for display. A value beyond int range would not show its true
        // number.
        var _rank = (int) e.Rank;
        var _changeType = e.ChangeType;

        // Specific forwarding of a property change, to a certain method    
        switch (_changeType)
        {
            case "avatarID":
                break;
            case "playerXu":
                // "N0" groups digits by the current culture. For example, 1234567 shows as
                // "1,234,567" where the separator is a comma. The name label also carries the
                // level name derived from the coins, so it is rebuilt whenever the coins change.
                MyObject.transform.Find("TextXu").GetComponent<Text>().text = playerXu.ToString("N0");
                MyObject.transform.Find("TextTen").GetComponent<Text>().text =DisplayName + " - " + LevelManager.MoneyToLevelName(playerXu);
                break;
            case "displayName":
                MyObject.transform.Find("TextTen").GetComponent<Text>().text = DisplayName + " - " + LevelManager.MoneyToLevelName(playerXu);
                break;
            case "userId":
                break;
            case "fbId":
                break;
            case "rank":
               // The "MyRank" child is optional, so its absence is tolerated. The other labels are
               // looked up without a null check and must exist.
               var rankLabel = MyObject.transform.Find("MyRank");
                if(rankLabel != null)
                    rankLabel.GetComponent<Text>().text = _rank.ToString();
                break;
            case "avatar":
               MyObject.transform.Find("Avatar").GetComponent<Image>().sprite = Avatar;
                break;
            default:
                Debug.Log("Hanlder change leader failed with type: " + _changeType);
                break;
        }

        return;
    }
}
