/// <summary>The request of NetMsgControl.RequestRemind: an expression left on an attack's record.</summary>
public class CG_Remind_Msg
{
    public long recordId;
    public int expressId;
}
