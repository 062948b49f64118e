/// <summary>A member of a guild and its job.</summary>
public class GuildMemberInfo
{
    public GayfriendInfo player;
    public GuildMemberJob job;
}
