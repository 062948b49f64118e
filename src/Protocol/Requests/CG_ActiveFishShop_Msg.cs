/// <summary>The request of NetMsgControl.RequestActiveFishShop.</summary>
public class CG_ActiveFishShop_Msg
{
}
