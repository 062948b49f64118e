/// <summary>The request of NetMsgControl.RequestGuildInfo.</summary>
public class CG_GuildInfo_Msg
{
    public long guildId;
}
