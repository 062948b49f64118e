/*
 * Drives one row of the friend ranking list, which a loop group reuses across entries. Refresh
 * fills name, id, cups, guild and rank from a GayfriendInfo and the row's position dataIndex. It
 * then decides which of the give button, the given label and the own-row and other-row markers
 * appear. Clicking the give button sends a gift request. Clicking elsewhere on the row opens a
 * popup with profile, guild, attack and remove actions, which PopupCallBack routes to PopupMgr.
 * The parameterless Refresh lets the list re-evaluate the gift state without new data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>好友列表页面 信息变量（一条信息）</summary>
public class FriendListItem : LoopItemBase
{
    private UITexture head;
    private UISprite rank_icon;
    private UILabel rank_num;

    private UILabel Label_name;
    private UILabel Label_id;
    private UILabel cap_num;
    private UISprite union_icon;
    private UILabel union_name;

    private GameObject Button_give;
    private GameObject isGive;
    private GameObject mySelf;
    private GameObject other;

    private UILabel lb_give;//按钮文字
    private UILabel lb_done;//已赠送按钮文字

    public GayfriendInfo info;
    /// <summary>
    /// Computed in Refresh; the player's own row never shows the give button or the given label.
    /// </summary>
    private bool isMySelf = false;
    private List<PopupType> popupList;

    public FriendListItem() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        head            = UIUtility.GetComponent<UITexture>(Trans, "head");
        Label_name      = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_id        = UIUtility.GetComponent<UILabel>(Trans, "Label_id");
        cap_num         = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        rank_icon       = UIUtility.GetComponent<UISprite>(Trans, "rank_icon");
        rank_num        = UIUtility.GetComponent<UILabel>(Trans, "rank_num");
        union_icon      = UIUtility.GetComponent<UISprite>(Trans, "union_icon");
        union_name      = UIUtility.GetComponent<UILabel>(Trans, "union_name");

        Button_give     = UIUtility.Control("Button_give", m_gameobj);
        isGive          = UIUtility.Control("isGive", m_gameobj);
        mySelf          = UIUtility.Control("choose", m_gameobj);
        other           = UIUtility.Control("nor", m_gameobj);

        lb_give = UIUtility.GetComponent<UILabel>(Button_give.transform, "label_give");
        lb_done = isGive.GetComponent<UILabel>();

        UIUtility.BindClickEvent(Button_give, OnClick);
        // Binding the row object itself lets a click on the row open the action popup; OnClick
        // tells the row and the give button apart by comparing the sender.
        UIUtility.BindClickEvent(m_gameobj, OnClick);

        // Built once per row, so the same four actions are offered for every friend.
        popupList = new List<PopupType>() { PopupType.PersonalInfo, PopupType.UnionInfo, PopupType.Attack, PopupType.RemoveFriend };
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        info = (data as GayfriendInfo);

        UIUtility.Safe_NGUI(ref Label_name, info.name);
        UIUtility.Safe_NGUI(ref Label_id,   info.id);
        UIUtility.Safe_NGUI(ref cap_num,    info.cup);

        // dataIndex is zero-based, so the first entry reads as rank 1.
        UIUtility.Safe_NGUI(ref rank_num, StrUtil.GetText("第{0}名", dataIndex + 1));
        UIUtility.Safe_NGUI(ref rank_icon, GameConst.GetRankIconByIdx(dataIndex + 1));
        UIUtility.Safe_NGUI(ref union_name, info.guildId > 0 ? info.guildName : StrUtil.GetText("当前暂无公会"));
        UIUtility.Safe_NGUI(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);

        UIUtility.Snap_Sprite(union_icon, 0.8f);
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, info.pic, info.id);

        isMySelf = info.id == Singleton<UserModel>.Instance.UserId;
        mySelf.SetActive(isMySelf);
        other.SetActive(!isMySelf);
        // The give button and the given label exclude each other. For another player exactly one
        // of them shows, depending on whether FriendModel has already recorded a gift to that id.
        Button_give.SetActive(!isMySelf && !Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
        isGive.SetActive(!isMySelf && Singleton<FriendModel>.Instance.IsGiveByUid(info.id)); 
        // Only positions 0 to 2 get a rank icon, and their rank text moves down to y -60.5; from
        // position 3 onward the rank text sits at y -10.
        rank_icon.gameObject.SetActive(dataIndex < 3);

        if (dataIndex < 3) { rank_num.transform.localPosition = new Vector3(-5, -60.5f, 0); }
        else { rank_num.transform.localPosition = new Vector3(-5, -10f, 0); }
        RefreshLabel();
    }

    /// <summary>好友赠送</summary>
    public void OnFriendGive()
    {
        // A gift already recorded locally stops here with an alert, without a server round trip.
        if (Singleton<FriendModel>.Instance.IsGiveByUid(info.id))
        {
            DebugManager.AlertMsg("该好友已完成赠送", true);
            return;
        }

        // The row may show another friend by the time the answer comes.
        long friendId = info.id;
        Singleton<NetMsgControl>.Instance.RequestFriendGive(friendId, () =>
        {
            // The gift is marked locally only after the server confirms it, then the row's and the
            // one-click buttons are rechecked.
            Singleton<FriendModel>.Instance.UpdateGiveFriend(friendId);
            Button_give.SetActive(!isMySelf && !Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
            isGive.SetActive(!isMySelf && Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
            UnionCenterView.Instance.RefreshFriendOneKey();
        });
    }

    /// <summary>
    /// Rechecks only the gift widgets for the current info; FriendListPage calls it on every live
    /// row after a one-key gift.
    /// </summary>
    public override void Refresh() { Button_give.SetActive(!isMySelf && !Singleton<FriendModel>.Instance.IsGiveByUid(info.id));isGive.SetActive(!isMySelf && Singleton<FriendModel>.Instance.IsGiveByUid(info.id)); }

    /// <summary>弹出加好友操作界面</summary>
    private void ShowPopupView()
    {
        // Clicking one's own row opens nothing.
        if (info.id == Singleton<UserModel>.Instance.UserId) { return; }

        Hashtable table = new Hashtable();
        table["id"] = info.id; table["name"] = info.name;
        Singleton<UIMgr>.Instance.ShowPopupTips(info.name, popupList, null, PopupCallBack);
    }

    public void PopupCallBack(PopupType type)
    {
        // Each action gets a fresh table holding the friend's id and name. For guild info the id
        // is replaced by the guild id and a depth flag is added.
        Hashtable table = new Hashtable();
        table["id"] = info.id; table["name"] = info.name;
        switch (type)
        {
            case PopupType.Attack: Singleton<PopupMgr>.Instance.OnCombat(table); break;
            case PopupType.RemoveFriend: Singleton<PopupMgr>.Instance.OnRemoveFriend(table); break;
            case PopupType.PersonalInfo: Singleton<PopupMgr>.Instance.OnPersonalInfo(table); break;
            case PopupType.UnionInfo: table["id"] = info.guildId; table["depth"] = true; Singleton<PopupMgr>.Instance.OnUnionInfo(table); break;
        }
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;

        if (obj.Equals(Button_give))
        {
            OnFriendGive();
        }
        else if (obj.Equals(m_gameobj))
        {
            ShowPopupView();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_give, StrUtil.GetText("赠送"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("已赠送"));
    }
}
