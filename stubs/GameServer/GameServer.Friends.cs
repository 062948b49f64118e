// Stand-in for the game's server: friends (lists, gifts, recommendations, search, requests) and
// guilds (info, join requests, box and its claim).
using System.Collections.Generic;

/// <summary>A guild on the server.</summary>
public class ServerGuild
{
    public long id;
    public string name = "";
    public int icon;
    /// <summary>Its members' uids and jobs (GuildMemberJob), in the same order.</summary>
    public List<long> members = new List<long>();
    public List<int> jobs = new List<int>();
    public List<long> joinRequests = new List<long>();
    public List<ChatInfo> logs = new List<ChatInfo>();
    public int boxPoints;
    public int boxTarget = 100;
    public List<long> boxClaimed = new List<long>();
    public string boxReward = "";
}

public partial class GameServer
{
    public const int Recommendations = 3;
    private List<long> lastRecommended = new List<long>();

    private ServerPlayer Player(long uid)
    {
        return State.players.Find(p => p.uid == uid);
    }

    private GayfriendInfo FullInfo(ServerPlayer p)
    {
        GayfriendInfo info = Info(p);
        ServerGuild g = State.guilds.Find(x => x.id == p.guildId);
        if (g != null)
        {
            info.guildName = g.name;
            info.guildPic = g.icon;
        }
        return info;
    }

    /// <summary>The friends, the player among them, and the friends given a gift today.</summary>
    private object On(CG_FriendList_Msg m)
    {
        GC_FriendList_Msg msg = new GC_FriendList_Msg { given = new List<long>(player.given) };
        msg.list.Add(FullInfo(player));
        foreach (long uid in player.friends)
            msg.list.Add(FullInfo(Player(uid)));
        return msg;
    }

    /// <summary>A gift to a friend, or with uid 0 to every friend not given one yet; each gets friend gold.</summary>
    private object On(CG_FriendGive_Msg m)
    {
        List<long> targets = m.uid == 0 ? player.friends.FindAll(f => !player.given.Contains(f)) : new List<long> { m.uid };
        if (targets.Count == 0)
            return Error("没有适合赠送的玩家");
        foreach (long uid in targets)
        {
            if (!player.friends.Contains(uid))
                return Error("对方不是您的好友");
            if (player.given.Contains(uid))
                return Error("该好友已完成赠送");
        }
        foreach (long uid in targets)
        {
            player.given.Add(uid);
            Player(uid).Add((int)GoodsType.SYSTEMGOLD, State.friendGift);
        }
        return new GC_FriendList_Msg { given = new List<long>(player.given) };
    }

    /// <summary>Players to befriend: not the player, not a friend, and others than the last batch when there are enough.</summary>
    private object On(CG_FriendRecommend_Msg m)
    {
        List<ServerPlayer> pool = State.players.FindAll(p => p.uid != player.uid && !player.friends.Contains(p.uid) && !p.banned);
        List<ServerPlayer> fresh = pool.FindAll(p => !lastRecommended.Contains(p.uid));
        if (fresh.Count >= Recommendations)
            pool = fresh;
        GC_FriendList_Msg msg = new GC_FriendList_Msg();
        lastRecommended.Clear();
        while (pool.Count > 0 && msg.list.Count < Recommendations)
        {
            ServerPlayer p = pool[random.Next(pool.Count)];
            pool.Remove(p);
            lastRecommended.Add(p.uid);
            msg.list.Add(FullInfo(p));
        }
        return msg;
    }

    private object On(CG_FriendSearch_Msg m)
    {
        ServerPlayer p = Player(m.uid);
        if (p == null)
            return Error("未找到该玩家");
        GC_FriendList_Msg msg = new GC_FriendList_Msg();
        msg.list.Add(FullInfo(p));
        return msg;
    }

    private object On(CG_FriendApply_Msg m)
    {
        ServerPlayer p = Player(m.uid);
        if (p == null)
            return Error("未找到该玩家");
        if (p.uid == player.uid)
            return Error("不可以添加自己");
        if (player.friends.Contains(p.uid))
            return Error("对方已经是您的好友");
        if (!p.friendRequests.Contains(player.uid))
            p.friendRequests.Add(player.uid);
        return new GC_FriendList_Msg();
    }

    /// <summary>Answers a friend request: accepted, the two are friends on both sides; either way it goes.</summary>
    private object On(CG_FriendCheck_Msg m)
    {
        if (!player.friendRequests.Remove(m.uid))
            return Error("好友申请不存在");
        ServerPlayer p = Player(m.uid);
        if (m.agree && p != null && !player.friends.Contains(p.uid))
        {
            player.friends.Add(p.uid);
            p.friends.Add(player.uid);
        }
        return On(new CG_FriendCheckList_Msg());
    }

    private object On(CG_FriendRemove_Msg m)
    {
        if (!player.friends.Remove(m.uid))
            return Error("对方不是您的好友");
        ServerPlayer p = Player(m.uid);
        if (p != null)
            p.friends.Remove(player.uid);
        return new GC_FriendList_Msg();
    }

    private object On(CG_GuildInfo_Msg m)
    {
        ServerGuild g = State.guilds.Find(x => x.id == m.guildId);
        if (g == null)
            return Error("公会不存在");
        GC_GuildInfo_Msg msg = new GC_GuildInfo_Msg { id = g.id, name = g.name, icon = g.icon, logs = g.logs };
        for (int i = 0; i < g.members.Count; i++)
            msg.members.Add(new GuildMemberInfo { player = FullInfo(Player(g.members[i])), job = (GuildMemberJob)g.jobs[i] });
        return msg;
    }

    /// <summary>The players asking to join the player's guild.</summary>
    private object On(CG_GuildCheckList_Msg m)
    {
        ServerGuild g = State.guilds.Find(x => x.id == player.guildId);
        if (g == null)
            return Error("您还没有公会");
        GC_FriendList_Msg msg = new GC_FriendList_Msg();
        foreach (long uid in g.joinRequests)
            msg.list.Add(FullInfo(Player(uid)));
        return msg;
    }

    private object On(CG_GuildBoxInfo_Msg m)
    {
        ServerGuild g = State.guilds.Find(x => x.id == player.guildId);
        if (g == null)
            return Error("您还没有公会");
        int state = g.boxClaimed.Contains(player.uid) ? 2 : g.boxPoints >= g.boxTarget ? 1 : 0;
        return new GC_GuildBox_Msg { points = g.boxPoints, target = g.boxTarget, state = state };
    }

    /// <summary>The guild box, once its points reach the target, gives its reward once to each member.</summary>
    private object On(CG_GuildBoxReward_Msg m)
    {
        ServerGuild g = State.guilds.Find(x => x.id == player.guildId);
        if (g == null)
            return Error("您还没有公会");
        if (g.boxClaimed.Contains(player.uid))
            return Error("宝箱已领取");
        if (g.boxPoints < g.boxTarget)
            return Error("宝箱积分不足");
        g.boxClaimed.Add(player.uid);
        return Grant(g.boxReward);
    }
}
