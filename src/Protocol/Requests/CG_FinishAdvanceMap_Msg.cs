/// <summary>The request of NetMsgControl.RequestFinishAdvanceMap.</summary>
public class CG_FinishAdvanceMap_Msg
{
    public DefenseLayout layout;
}
