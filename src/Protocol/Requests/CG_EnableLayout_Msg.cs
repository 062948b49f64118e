/// <summary>The request of NetMsgControl.RequestEnableLayout.</summary>
public class CG_EnableLayout_Msg
{
    public int pos;
}
