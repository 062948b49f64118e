// Stand-in for the game's server: the activities and the player's state in each.
using System.Collections.Generic;

/// <summary>An activity as the seed sets it up: open or not, and the days it has left.</summary>
public class ServerActivity
{
    public int id;
    public int isOpen = 1;
    public int days = 7;
}

public partial class GameServer
{
    private long activityStart = Now();

    /// <summary>The activities; an activity has a red point when something in it can be claimed.</summary>
    private object On(CG_AllActive_Msg m)
    {
        GC_Show_Activity_Msg msg = new GC_Show_Activity_Msg { activityList = new List<Activity>() };
        foreach (ServerActivity a in State.activities)
            msg.activityList.Add(new Activity { id = a.id, isOpen = a.isOpen, red = HasClaim(a.id) ? 1 : 0, endTime = activityStart + a.days * 86400000L });
        return msg;
    }

    private bool HasClaim(int id)
    {
        switch (id)
        {
            case 3: return player.dayRechargeBox == 1;
            case 4: return !player.sevenDayClaimed.Contains(player.sevenDay);
            case 5: return !player.signInClaimed.Contains(SignInDay());
            case 7: return (player.monthCardEnd > Now() && !player.monthCardClaimed) || (player.yearCardEnd > Now() && !player.yearCardClaimed);
            case 8: return !player.newYearClaimed.Contains(player.newYearDay);
            case 9: return player.skinGiftDayState == 1;
            default: return false;
        }
    }

    private static int SignInDay()
    {
        return System.DateTime.UtcNow.Day;
    }
}
