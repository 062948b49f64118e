/// <summary>The request of NetMsgControl.RequestTestLog.</summary>
public class CG_TestLog_Msg
{
    public long uid;
    public int type;
}
