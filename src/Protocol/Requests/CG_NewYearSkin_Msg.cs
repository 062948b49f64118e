/// <summary>The request of NetMsgControl.RequestNewYearSkin.</summary>
public class CG_NewYearSkin_Msg
{
}
