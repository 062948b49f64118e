/// <summary>The request of NetMsgControl.RequestActiveSevenDays.</summary>
public class CG_ActiveSevenDays_Msg
{
}
