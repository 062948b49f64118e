/// <summary>The request of NetMsgControl.RequestSeeSolution.</summary>
public class CG_SeeSolution_Msg
{
    public long recordId;
}
