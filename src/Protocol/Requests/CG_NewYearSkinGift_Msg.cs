/// <summary>The request of NetMsgControl.RequestNewYearSkinGift: today's gift of the skin gift activity.</summary>
public class CG_NewYearSkinGift_Msg
{
}
