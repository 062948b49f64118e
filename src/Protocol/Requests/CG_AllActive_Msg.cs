/// <summary>The request of NetMsgControl.RequestAllActive.</summary>
public class CG_AllActive_Msg
{
}
