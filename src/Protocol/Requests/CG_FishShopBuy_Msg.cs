/// <summary>The request of NetMsgControl.RequestFishShopBuy: a fish shop row bought with fish.</summary>
public class CG_FishShopBuy_Msg
{
    public int id;
}
