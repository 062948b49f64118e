/*
 * One prize slot on the lottery wheel. SetIndex loads the TActivityLuckDraw entry for an id, shows
 * its icon and name, and styles the slot as a big or ordinary prize. AddGetTimes counts how often
 * the slot was won during a spin, and InitGetTimes resets that count. Clicking shows the entry's
 * drop list in the reward panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryItem : AItemBase
{
    UISprite icon;
    UISprite item_bg;
    UILabel Label_title;
    GameObject tag;
    UILabel times;
    UILabel lb_quality;

    TActivityLuckDraw itemData;

    int count;//抽中道具的次数

    public LotteryItem()
    {


    }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        times = UIUtility.GetComponent<UILabel>(Trans, "times");


        icon = UIUtility.GetComponent<UISprite>(Trans, "icon");
        item_bg = UIUtility.GetComponent<UISprite>(Trans, "item_bg");
        Label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_title");
        lb_quality = UIUtility.GetComponent<UILabel>(Trans, "quality");

        tag = UIUtility.Control("tag", m_gameobj);

        UIUtility.BindClickEvent(m_gameobj, OnClick, true);
    }
    public void SetIndex(int idx)
    {

        // Everything below reads itemData, so RefreshLabel and OnClick need SetIndex to have run
        // first.
        itemData = Singleton<TActivityLuckDrawManager>.Instance.GetItem(idx);


        UIUtility.Safe_NGUI(ref icon, itemData.icon);
        UIUtility.Snap_Sprite(icon);



        RefreshLabel();
        // Only the exact string "1" marks a big prize; any other value gives the ordinary
        // background.
        tag.SetActive(itemData.valuables == "1");

        if (itemData.valuables == "1")
        {
            UIUtility.Safe_NGUI(ref item_bg, "active_bigPrize_bg");
            // The icon sits 8 units up on the big-prize background and 36 units up on the ordinary
            // one.
            icon.transform.localPosition = new Vector3(0, 8, 0);
        }
        else
        {
            UIUtility.Safe_NGUI(ref item_bg, "active_prize_bg");
            icon.transform.localPosition = new Vector3(0, 36, 0);
        }
        // Resetting here hides any count left from an earlier spin when the slot is reassigned.
        InitGetTimes();

    }

    #region  抽到物品 动态显示次数
    public void InitGetTimes()
    {
        count = 0;
        times.gameObject.SetActive(false);
    }
    public void AddGetTimes()
    {
        // Example: three hits in one spin show 1, 2, then 3; the label stays hidden until the
        // first hit.
        count++;
        UIUtility.Safe_NGUI(ref times, count);
        times.gameObject.SetActive(true);

    }
    #endregion
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        // The drop list is looked up by the entry's ID at click time, not cached.
        List<ShowItemInfo> list = LotteryMgr.Instance.GetDrawDropList(itemData.ID);


        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Show, list, 0, null);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref Label_title, StrUtil.GetText(itemData.name));
        // The quality label shows the same text on every slot, big prize or not.
        UIUtility.Safe_NGUI(ref lb_quality, StrUtil.GetText("稀有"));
    }

    void FillIcon(int type)
    {
        // Maps a type from 1 to 8 to a fixed sprite and snap scale; any other type leaves the icon
        // unchanged.
        switch (type)
        {
            case 1:
                //神秘皮肤
                UIUtility.Safe_NGUI(ref icon, "active_mysticalSkin_icon");
                UIUtility.Snap_Sprite(icon);

                break;

            case 2:
                //钻石
                UIUtility.Safe_NGUI(ref icon, "common_diamond_icon");
                UIUtility.Snap_Sprite(icon, 1.2f);
                break;
                
            case 3:
                //黄金之灵
                UIUtility.Safe_NGUI(ref icon, "active_yellowSpirit_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);

                break;

            case 4:
                //狂怒之灵
                UIUtility.Safe_NGUI(ref icon, "active_purpleSpirit_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);

                break;

            case 5:
                //双倍机会
                UIUtility.Safe_NGUI(ref icon, "active_doubleCard_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);

                break;
                
            case 6:
                //黄金大鱼
                UIUtility.Safe_NGUI(ref icon, "common_bigFishGold_icon");
                UIUtility.Snap_Sprite(icon);

                break;
            case 7:
                //大鱼 蓝  common_bigBuleFishGold_icon
                UIUtility.Safe_NGUI(ref icon, "common_bigBuleFishGold_icon");
                UIUtility.Snap_Sprite(icon);

                break;
                
            case 8:
                //至尊宝箱
                UIUtility.Safe_NGUI(ref icon, "active_seniorGuard_icon");
                UIUtility.Snap_Sprite(icon);

                break;
            default:
       
                break;
        }
    }
}
