/// <summary>The request of NetMsgControl.RequestLogs.</summary>
public class CG_Logs_Msg
{
}
