/// <summary>The request of NetMsgControl.RequestActiveVip.</summary>
public class CG_ActiveVip_Msg
{
}
