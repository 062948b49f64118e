/*
 * Shows whether the player has shared, read from ShareModel.State, and opens ActiveShareView from
 * the share button.
 */
using UnityEngine;

/// <summary>The share page: whether the player has shared, and a button to the share view.</summary>
public class SharePage : ActivityPage
{
    private UILabel Label_State;
    private GameObject Button_Share;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_State = UIUtility.GetComponent<UILabel>(Trans, "Label_State");
        Button_Share = UIUtility.Control("Button_Share", m_gameobj);
        UIUtility.BindClickEvent(Button_Share, OnClick);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Any State above 0 counts as shared; 0 or below shows the invitation to share.
        UIUtility.Safe_NGUI(ref Label_State, StrUtil.GetText(Singleton<ShareModel>.Instance.State > 0 ? "已分享" : "分享评价即可获得皮肤"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Other clicks, and clicks that CanClick refuses, do nothing here.
        if (CanClick() && obj.Equals(Button_Share))
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveShareView);
    }
}
