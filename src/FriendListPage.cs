/*
 * Runs the friend list tab: a loop group of FriendListItem rows filled from
 * FriendModel.GetFriendList, plus a one-key gift button. That button shows only while
 * FriendModel.HaveGive reports a friend still to give to. After a one-key gift succeeds, the page
 * marks every gift done in the model and asks each live row to recheck its buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>好友列表页/// </summary>
public class FriendListPage : AItemBase
{
    private UIScrollView scrollView;
    private GameObject prefab;
    private UILoopGroup<FriendListItem, GayfriendInfo> itemGroup;
    private List<GayfriendInfo> itemData;

    private GameObject onekey;//一键赠送
    private UILabel lb_onekey;

    public FriendListPage() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        this.scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        this.prefab = UIUtility.Control("item", scrollView.gameObject);

        this.itemGroup = new UILoopGroup<FriendListItem, GayfriendInfo>();
        itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));

        onekey = UIUtility.Control("Button_OneKey", m_gameobj);
        lb_onekey = UIUtility.GetComponent<UILabel>(onekey.transform, "label_onekey");

        prefab.SetActive(false);
        UIUtility.BindClickEvent(onekey, OnClick);
    }
    public void RefreshContent(Action callBack = null)
    {
        RefreshChild();
        // With a callback, the scroll resets before the callback runs; the one-key button and its
        // label are refreshed either way.
        if (callBack != null) { scrollView.ResetPosition(); callBack(); callBack = null; }
        RefreshOneKey();
        UIUtility.Safe_NGUI(ref lb_onekey, StrUtil.GetText("一键赠送"));
    }
    private void RefreshChild()
    {
        itemData = Singleton<FriendModel>.Instance.GetFriendList();
        this.itemGroup.DefaultRefresh(itemData, true);
    }

    /// <summary>
    /// 判断是否需要显示一键赠送
    /// </summary>
    public void RefreshOneKey()
    {
        onekey.SetActive(Singleton<FriendModel>.Instance.HaveGive());
    }

    private void SendToOneKey()
    {
        if (!Singleton<FriendModel>.Instance.HaveGive())
        {
            DebugManager.AlertMsg("没有适合赠送的玩家", true);
            return;
        }

        // The request goes out with 0 in place of a friend's id. Only its success callback updates
        // the model, hides the button and redraws the rows.
        Singleton<NetMsgControl>.Instance.RequestFriendGive(0, () =>
        {
            //刷新信息列表
            Singleton<FriendModel>.Instance.UpdataAllGive();
            onekey.SetActive(false);

            //刷新子项信息
            RefreshChildView();
            DebugManager.AlertMsg("赠送成功", true);
        });

    }

    private void RefreshChildView()
    {
        // Before the loop group has built any rows there is nothing to recheck.
        if (itemGroup.Loop.LoopItemList == null)
        {
            return;
        }
        for (int i = 0; i < this.itemGroup.Loop.LoopItemList.Count; i++)
        {
            this.itemGroup.Loop.LoopItemList[i].Refresh();
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        if (obj.Equals(onekey))
        {
            SendToOneKey();
        }
    }
}
