/// <summary>The request of NetMsgControl.RequestPVESeeSolution.</summary>
public class CG_PVESeeSolution_Msg
{
    public int type;
    public int level;
}
