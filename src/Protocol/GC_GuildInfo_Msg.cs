using System.Collections.Generic;

/// <summary>A guild: its name and icon, its members (with their jobs) and its log.</summary>
public class GC_GuildInfo_Msg
{
    public long id;
    public string name;
    public int icon;
    public List<GuildMemberInfo> members = new List<GuildMemberInfo>();
    public List<ChatInfo> logs = new List<ChatInfo>();
}
