/// <summary>The request of NetMsgControl.RequestSaveMap.</summary>
public class CG_SaveMap_Msg
{
    public DefenseLayout layout;
}
