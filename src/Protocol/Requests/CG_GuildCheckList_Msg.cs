/// <summary>The request of NetMsgControl.RequestGuildCheckList.</summary>
public class CG_GuildCheckList_Msg
{
}
