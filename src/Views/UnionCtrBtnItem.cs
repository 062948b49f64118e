using System;
using UnityEngine;

/// <summary>A tab button of the friends and guild panel, with its page's name and red point.</summary>
public class UnionCtrBtnItem : ASelectItemBase
{
    public Action<UnionCtrBtnItem> callBack;
    public UFPageType Page;
    private UILabel Label_Name;
    private UISprite RedPoint;
    private GameObject Select;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        RedPoint = UIUtility.GetComponent<UISprite>(Trans, "RedPoint");
        Select = UIUtility.Control("Select", m_gameobj);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        Page = (UFPageType)(object)data;
        string[] names = { "公会日志", "公会成员", "公会宝箱", "好友列表", "好友申请", "添加好友" };
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(names[(int)Page]));
        UpdatePageRedPt();
    }

    /// <summary>Friend requests light the request tab, new guild log entries the log tab, a claimable box the box tab.</summary>
    public void UpdatePageRedPt()
    {
        UnionModel union = Singleton<UnionModel>.Instance;
        bool red = false;
        if (Page == UFPageType.FriendReqPage)
            red = Singleton<FriendModel>.Instance.Requests.Count > 0;
        else if (Page == UFPageType.UnionLogPage)
            red = union.MyUnion != null && union.MyUnion.logs.Count > union.SeenLogs;
        else if (Page == UFPageType.UnionBoxPage)
            red = union.Box.state == 1;
        RedPoint.gameObject.SetActive(red);
    }

    public override void InSelect()
    {
        Select.SetActive(true);
    }

    public override void NoSelect()
    {
        Select.SetActive(false);
    }

    public override void OnClick(GameObject obj)
    {
        if (CanClick() && callBack != null)
            callBack(this);
    }
}
