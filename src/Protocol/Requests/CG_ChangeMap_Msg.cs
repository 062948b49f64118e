/// <summary>The request of NetMsgControl.RequestChangeMap.</summary>
public class CG_ChangeMap_Msg
{
}
