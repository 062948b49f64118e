/// <summary>The request of NetMsgControl.RequestGuildBoxInfo.</summary>
public class CG_GuildBoxInfo_Msg
{
}
