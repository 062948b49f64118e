/*
 * Shows one lottery reward box keyed by a required draw count, and picks its sprite, effect and
 * red dot from LotteryMgr's draw count and opened state. A click on the box raises OnClickEvent
 * only when a handler is attached and the last Refresh set canOpen.
 */
using System;
using UnityEngine;

public class LotteryBoxItem : AItemBase
{
    public System.Action<LotteryBoxItem> OnClickEvent;

    UISprite sprite_box1;
    UILabel box_title;
    GameObject box_effect;
    GameObject redPt;

    public TSelfNumberSetting info;
    bool canOpen;
    int idx;

    public LotteryBoxItem()
    {


    }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        box_effect = UIUtility.Control("box_effect", m_gameobj);
        redPt = UIUtility.Control("CanOpen", m_gameobj);

        sprite_box1 = UIUtility.GetComponent<UISprite>(Trans, "sprite_box1");
        box_title = UIUtility.GetComponent<UILabel>(Trans, "box_title");

        UIUtility.BindClickEvent(m_gameobj, OnClick, true);

    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        info = data as TSelfNumberSetting;
        // Data of any other type leaves the previous box state and labels unchanged.
        if (info == null)
        {
            return;
        }

        idx = LotteryMgr.Instance.getBoxIndex(info.count);

        RefreshLabel();

        // The branches are checked in order, and the third is reached whenever the first two fail.
        // Example: with LotteryCount 5 and a box needing 10, the first branch shows the closed
        // sprite with no effect.
        if (LotteryMgr.Instance.LotteryCount < info.count)
        {
            //显示 次数不够
            canOpen = true;
            box_effect.SetActive(false);
            redPt.SetActive(false);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCase_icon_" + idx);

        }
        else if (LotteryMgr.Instance.BoxIsDone(info.count))
        {
            canOpen = false;
            //显示已打开次数
            box_effect.SetActive(false);
            redPt.SetActive(false);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCaseOpen_icon_" + idx);
        }
        else if (LotteryMgr.Instance.LotteryCount >= info.count && !LotteryMgr.Instance.BoxIsDone(info.count))
        {
            canOpen = true;
            //显示特效
            box_effect.SetActive(true);
            redPt.SetActive(true);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCase_icon_" + idx);
        }
        UIUtility.Snap_Sprite(sprite_box1);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(m_gameobj) && OnClickEvent != null && canOpen)
        {
            OnClickEvent(this);
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Needs info to be set by Refresh first, since the title is built from info.count.
        UIUtility.Safe_NGUI(ref box_title, StrUtil.GetText("每日{0}次", info.count));

    }


}
