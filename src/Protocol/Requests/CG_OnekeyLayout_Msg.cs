/// <summary>The request of NetMsgControl.RequestOnekeyLayout.</summary>
public class CG_OnekeyLayout_Msg
{
    public int pos;
}
