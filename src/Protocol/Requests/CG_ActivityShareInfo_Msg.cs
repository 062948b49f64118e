/// <summary>The request of NetMsgControl.RequestActivityShareInfo.</summary>
public class CG_ActivityShareInfo_Msg
{
}
