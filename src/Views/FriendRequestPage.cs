/*
 * Lists pending friend requests from FriendModel.Requests, one FriendRequestItem each. An item's
 * accept or refuse sends RequestFriendCheck, and its reply triggers
 * UnionCenterView.RefreshCurOpenPage.
 */
using System;
using UnityEngine;

/// <summary>The friend requests tab: the players who asked to be friends, each to accept or refuse.</summary>
public class FriendRequestPage : AItemBase
{
    private UILabel Label_Title;
    private UIActionGridGroup<FriendRequestItem> rows;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        rows = new UIActionGridGroup<FriendRequestItem>();
        rows.setObj(UIUtility.Control("grid", m_gameobj));
    }

    public void RefreshContent(Action callBack = null)
    {
        // The title switches to the no-requests text when the list is empty.
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(Singleton<FriendModel>.Instance.Requests.Count > 0 ? "好友申请" : "暂无好友申请"));
        // The grid is rebuilt from the model's list each time.
        rows.DefaultRefresh(Singleton<FriendModel>.Instance.Requests);
        if (callBack != null)
            callBack();
    }
}

/// <summary>A friend request: the player, and the buttons to accept or refuse; either way the row goes.</summary>
public class FriendRequestItem : AItemBase
{
    private UILabel Label_Info;
    private GameObject Button_Agree;
    private GameObject Button_Refuse;
    private GayfriendInfo info;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Info = UIUtility.GetComponent<UILabel>(Trans, "Label_Info");
        Button_Agree = UIUtility.Control("Button_Agree", m_gameobj);
        Button_Refuse = UIUtility.Control("Button_Refuse", m_gameobj);
        UIUtility.BindClickEvent(Button_Agree, OnClick);
        UIUtility.BindClickEvent(Button_Refuse, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        info = data as GayfriendInfo;
        // data must be a GayfriendInfo; the label shows name, id and cups.
        UIUtility.Safe_NGUI(ref Label_Info, StrUtil.GetText("{0}(ID:{1})  奖杯:{2}", info.name, info.id, info.cup));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Both buttons share this handler; the flag sent is true for accept and false for refuse.
        if (CanClick() && (obj.Equals(Button_Agree) || obj.Equals(Button_Refuse)))
            Singleton<NetMsgControl>.Instance.RequestFriendCheck(info.id, obj.Equals(Button_Agree), UnionCenterView.Instance.RefreshCurOpenPage);
    }
}
