/*
 * Shows the fish shop entries held by FishShopMgr in a selectable grid, together with the player's
 * small-fish and big-fish balances. setObj must run before RefreshContent, which rebinds each
 * item's click so that it marks the item selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FishShopView : AItemBase
{

    UILabel money1;
    UILabel money2;
    UIScrollView scrollview;
    UISelectGridGroup<FishShopItem> itemGroup; //选择物体
    List<TActivityLuckDrawShop> itemDataList;
    UILabel Label_hint;

    public FishShopView()
    {



    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        money1 = UIUtility.GetComponent<UILabel>(Trans, "Label_fish1");
        money2 = UIUtility.GetComponent<UILabel>(Trans, "Label_fish2");
        scrollview = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        Label_hint = UIUtility.GetComponent<UILabel>(Trans, "Label_hint");

        itemGroup = new UISelectGridGroup<FishShopItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
    }
    public void RefreshContent(Action callback = null)
    {
        // Reads the manager's list as it is, so FishShopMgr.InitData must have filled it for any
        // items to appear.
        itemDataList = FishShopMgr.Instance.FishShopList;
        itemGroup.DefaultRefresh(itemDataList, (item, info) => {
            item.callBack = OnItemButtonClick;

        }, null);
        itemGroup.sendPara(this);
        RefreshMoney();
        if (callback != null)
        {
            callback();
            // Only clears the local parameter; the caller's delegate is untouched.
            callback = null;
        }
        UIUtility.Safe_NGUI(ref Label_hint, StrUtil.GetText("小贴士：每周日24:00刷新"));

    }

    public void ResetPosition()
    {
        scrollview.ResetPosition();
        // Passing null clears the current selection when the list scrolls back.
        this.itemGroup.setSelectItem(null);
    }

    public void OnItemButtonClick(FishShopItem item)
    {
        this.itemGroup.setSelectItem(item);
    }

    public void RefreshMoney()
    {
        UIUtility.Safe_NGUI(ref money1, UserModel.Instance.GetResourceNum(GoodsType.SMALLFISH));
        UIUtility.Safe_NGUI(ref money2, UserModel.Instance.GetResourceNum(GoodsType.BIGFISH));
    }
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // RefreshLabel can arrive before setObj has built the grid; in that case only the base
        // labels update.
        if (itemGroup == null)
        {
            return;
        }
        itemGroup.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_hint, StrUtil.GetText("小贴士：每周日24:00刷新"));

    }
}
