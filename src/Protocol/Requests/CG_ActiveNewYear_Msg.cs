/// <summary>The request of NetMsgControl.RequestActiveNewYear.</summary>
public class CG_ActiveNewYear_Msg
{
}
