/// <summary>The request of NetMsgControl.RequestSeason.</summary>
public class CG_Season_Msg
{
}
