/*
 * Drives one row of the add-friend list. setObj looks up the row's widgets once and binds the add
 * button. Refresh fills the widgets from a GayfriendInfo and resets the row to its not-yet-applied
 * state. A click on the add button runs local checks and then sends a friend request; on success
 * the row swaps the add button for the applied label.
 */
using UnityEngine;

/// <summary>附近玩家个人信息变量（一条信息）</summary>
public class FriendAddItem : AItemBase
{
    private UITexture head;
    private UILabel Label_name;
    private UILabel Label_id;
    private UILabel cap_num;
    private UISprite union_icon;
    private UILabel union_name;

    private GameObject Button_add;
    private UILabel lb_add;//按钮文字
    private UILabel lb_apply;//已申请按钮文字

    /// <summary>
    /// Holds the player last passed to Refresh; AddFriend reads its id when the add button is
    /// clicked.
    /// </summary>
    private GayfriendInfo info;
    private GameObject applyDone;  //申请好友已经发送
    public FriendAddItem() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        head        = UIUtility.GetComponent<UITexture>(Trans, "head");
        Label_name  = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_id    = UIUtility.GetComponent<UILabel>(Trans, "Label_id");
        cap_num     = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        union_icon  = UIUtility.GetComponent<UISprite>(Trans, "union_icon");
        union_name  = UIUtility.GetComponent<UILabel>(Trans, "union_name");

        Button_add  = UIUtility.Control("Button_add", m_gameobj);
        applyDone   = UIUtility.Control("applyDone", m_gameobj);

        UIUtility.BindClickEvent(Button_add, OnClick);

        lb_add = UIUtility.GetComponent<UILabel>(Button_add.transform, "label_add");
        // The applied label sits on the applyDone object itself, not on a child of it.
        lb_apply = applyDone.GetComponent<UILabel>();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        info = (data as GayfriendInfo);

        UIUtility.Safe_NGUI(ref Label_name, info.name);
        UIUtility.Safe_NGUI(ref Label_id,   info.id);
        UIUtility.Safe_NGUI(ref cap_num,    info.cup);
        // A guildId of 0 or less shows the localized no-guild text instead of guildName.
        UIUtility.Safe_NGUI(ref union_name, info.guildId > 0 ? info.guildName : StrUtil.GetText("当前暂无公会"));
        UIUtility.Safe_NGUI(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);

        UIUtility.Snap_Sprite(union_icon, 0.8f);
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, info.pic, info.id);

        // A reused row starts with the add button visible, even if a request was sent for the
        // player it showed before.
        applyDone.SetActive(false);
        Button_add.SetActive(true);
        RefreshLabel();
    }

    /// <summary>添加一个好友</summary>
    public void AddFriend()
    {
        // The checks run in this order: own id, existing friend, full friend list. The first one
        // that matches shows its alert, and no request is sent.
        if (info.id == Singleton<UserModel>.Instance.UserId)
        {
            DebugManager.AlertMsg("不可以添加自己", true);
            return;
        }
        if (Singleton<FriendModel>.Instance.IsFriendByUid(info.id))
        {
            DebugManager.AlertMsg("对方已经是您的好友", true);
            return;
        }
        if (Singleton<FriendModel>.Instance.IsCapacity)
        {
            DebugManager.AlertMsg("您的好友数量已达上限", true);
            return;
        }

        // Only the server's success callback hides the button and shows the applied label.
        Singleton<NetMsgControl>.Instance.RequestFriendApply(info.id, () =>
        {
            this.applyDone.SetActive(true);
            this.Button_add.SetActive(false);
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;

        if (obj.Equals(Button_add))
        {
            AddFriend();
        }
    }


    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_add, StrUtil.GetText("添加"));
        UIUtility.Safe_NGUI(ref lb_apply, StrUtil.GetText("已申请"));
    }
}
