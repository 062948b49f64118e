using System.Collections.Generic;

/// <summary>The player's guild, the guilds looked at, the join requests and the guild box.</summary>
public class UnionModel : Singleton<UnionModel>
{
    public long MyUnionID;
    public readonly Dictionary<long, GC_GuildInfo_Msg> Guilds = new Dictionary<long, GC_GuildInfo_Msg>();
    public List<GayfriendInfo> CheckList = new List<GayfriendInfo>();
    public GC_GuildBox_Msg Box = new GC_GuildBox_Msg();
    /// <summary>The log entries the player has seen; newer ones light the log tab.</summary>
    public int SeenLogs;

    public bool HaveUnion
    {
        get { return MyUnionID > 0; }
    }

    public GC_GuildInfo_Msg MyUnion
    {
        get
        {
            GC_GuildInfo_Msg g;
            return Guilds.TryGetValue(MyUnionID, out g) ? g : null;
        }
    }

    public GuildMemberJob GetMyJob()
    {
        GC_GuildInfo_Msg g = MyUnion;
        GuildMemberInfo me = g == null ? null : g.members.Find(m => m.player.id == Singleton<UserModel>.Instance.UserId);
        return me == null ? GuildMemberJob.Normal : me.job;
    }

    public TUnionIcon GetUnionIconByID(int id)
    {
        return Singleton<TUnionIconManager>.Instance.GetItem(id);
    }
}
