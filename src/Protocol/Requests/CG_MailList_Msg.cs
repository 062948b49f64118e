/// <summary>The request of NetMsgControl.RequestMailList.</summary>
public class CG_MailList_Msg
{
}
