// Stand-in for the game's server: the answers of the loading sequence.
using System.Collections.Generic;

public partial class GameServer
{
    private object On(CG_DailyTaskShowInfo_Msg m)
    {
        return new GC_TaskList_Msg { tasks = player.dailyTasks };
    }

    private object On(CG_AchieveTaskList_Msg m)
    {
        return new GC_TaskList_Msg { tasks = player.achievements };
    }

    /// <summary>The season of this month, ending when the month does.</summary>
    private object On(CG_Season_Msg m)
    {
        System.DateTime now = Today();
        System.DateTime end = new System.DateTime(now.Year, now.Month, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMonths(1);
        return new GC_Season_Msg { season = now.Year * 100 + now.Month, endTime = new System.DateTimeOffset(end).ToUnixTimeMilliseconds() };
    }

    private object On(CG_MailList_Msg m)
    {
        return new GC_MailList_Msg { mails = player.mails };
    }

    private object On(CG_PVEInfo_Msg m)
    {
        return new GC_PVEInfo_Msg { type = m.type, level = player.pveLevel };
    }

    /// <summary>The players who asked the player to be friends.</summary>
    private object On(CG_FriendCheckList_Msg m)
    {
        GC_FriendList_Msg msg = new GC_FriendList_Msg();
        foreach (long uid in player.friendRequests)
            msg.list.Add(FullInfo(Player(uid)));
        return msg;
    }

    private GayfriendInfo Info(ServerPlayer p)
    {
        return new GayfriendInfo { id = p.uid, name = p.name, pic = p.image, cup = p.cup, guildId = p.guildId };
    }
}
