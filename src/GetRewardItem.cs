/*
 * Fills one reward cell with an amount label, an item icon and an optional effect, from either a
 * ShowItemInfo or a RewardData. setObj looks up the widgets once. Refresh dispatches on the
 * runtime type of the data to the matching showItem overload; data of any other type leaves the
 * cell unchanged.
 */
using UnityEngine;
public class GetRewardItem : AItemBase
{

    private UILabel Label_num;
    private UISprite item1_icon;
    private ShowItemInfo info;

    private RewardData rInfo;

    private GameObject effect;

    public GetRewardItem()
    {

    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_num = UIUtility.GetComponent<UILabel>(Trans, "Label_num");
        item1_icon = UIUtility.GetComponent<UISprite>(Trans, "item1_icon");
        effect = UIUtility.Control("item_effect", m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        if (data is ShowItemInfo)
        {
            info = data as ShowItemInfo;
            showItem(info);
        }
        else if (data is RewardData)
        {
            rInfo = data as RewardData;
            showItem(rInfo);
        }

    }

    public void showItem(ShowItemInfo info)
    {
        bool isPercentage = info.isPercentage == 1;
        // The amount text comes from ActivityModel, which receives the item type, the count and
        // whether the value is a percentage (isPercentage equal to 1).
        string value = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)info.itemType, info.itemNum, isPercentage);
        UIUtility.Safe_NGUI(ref Label_num, value);
        UIUtility.Safe_NGUI(ref item1_icon, GameConst.Currency.getIconNameByType(info.itemType,info.itemId));
        // Icons are snapped at 0.8 scale by default and at full size for item types 6, 15 and 8.
        float amount = 0.8f;
        if (info.itemType == 6 || info.itemType == 15 || info.itemType == 8)
        {
            amount = 1f;
        }
        UIUtility.Snap_Sprite(item1_icon, amount);
        if (effect != null)
        {
            // ShowItemInfo carries no valuable flag, so its effect is hidden; the RewardData
            // overload shows it when IsValuable is set.
            effect.SetActive(false);
        }
    }

    public void showItem(RewardData info)
    {
        bool isPercentage = info.isPercentage == 1;
        string value = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)info.itemType, info.itemNum, isPercentage);
        UIUtility.Safe_NGUI(ref Label_num, value);
        UIUtility.Safe_NGUI(ref item1_icon, GameConst.Currency.getIconNameByType(info.itemType, info.itemId));
        float amount = 0.8f;
        if (info.itemType == 6 || info.itemType == 15 || info.itemType == 8)
        {
            amount = 1f;
        }
        UIUtility.Snap_Sprite(item1_icon, amount);
        if (effect != null)
        {
            effect.SetActive(info.IsValuable);
        }
    }
    

}
