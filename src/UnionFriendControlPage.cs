/*
 * Hosts the guild and friend tabs: a left column with one button per UFPageType passed to
 * RefreshContent, and up to six child pages created on first use under the right container.
 * Choosing a button stores it and has the matching page fetched from the server and filled. Only
 * in that fill's callback does succeedCall show that page alone, record CurShowPage and mark the
 * button selected. Update, RefreshCurOpenPage and RefreshFriendOneKey reach only pages that exist
 * and are active. Destroy hands every page's transform back to PreLoadMgr and clears the
 * references, so the pages are rebuilt next time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnionFriendControlPage : AItemBase
{
    private GameObject parent;

    /// <summary>
    /// Ordered by SortUtility.SortByNameUp; RefreshPage picks a button from its CurList by index.
    /// </summary>
    private UISelectGridGroup<UnionCtrBtnItem> btnGroup;
    private List<UFPageType> btnData;

    public UnionLogPage logPage;//工会日志
    public UnionMemberListPage memberListPage;//工会成员列表
    public UnionBoxPage boxPage;//工会宝箱
    public FriendListPage friendListPage;//好友列表
    public FriendRequestPage friendReqPage;//好友请求
    public FriendAddPage friendAddPage;//好友添加

    /// <summary>
    /// The button whose page is being loaded. succeedCall reads it when the server reply arrives,
    /// so another click before then replaces it.
    /// </summary>
    private UnionCtrBtnItem curBtnItem;
    public UFPageType CurShowPage = UFPageType.None;
    /// <summary>
    /// True only when the root exists and is active in the hierarchy, so a hidden parent also makes
    /// it false.
    /// </summary>
    public bool IsOpen { get { return m_gameobj != null && m_gameobj.activeInHierarchy == true; } }
    public UnionFriendControlPage() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        parent = UIUtility.Control("right", m_gameobj);
        btnGroup = new UISelectGridGroup<UnionCtrBtnItem>();
        btnGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
    }
    //刷新左侧按钮
    public void RefreshContent(List<UFPageType> pages, Action callBack)
    {
        btnData = pages;

        // The caller's callback is invoked right after RefreshPage returns; it is separate from
        // succeedCall, which the chosen page runs itself.
        RefreshPage(UFPageType.None);

        if (callBack != null) { callBack(); callBack = null; }
    }

    //刷新指定页签
    public void RefreshPage(UFPageType page)
    {
        // Each rebuild wires every button to OnItemButtonClick and passes this page to the group.
        btnGroup.DefaultRefresh<UFPageType>(btnData, (item, info) =>
        {
            item.callBack = OnItemButtonClick;
        });
        btnGroup.sendPara(this);

        int index = 0;
        // A page below zero in enum order keeps index 0, the first button. Otherwise the button
        // whose Page matches is chosen, so the requested page has to be among btnData.
        if (page >= 0)
        {
            index = btnGroup.CurList.FindIndex(t => t.Page == page);
        }

        OnItemButtonClick(btnGroup.CurList[index]);
    }

    public void RefreshCurOpenPage(bool needNet = false)
    {
        // Only pages that exist and are active are redrawn from local data. None of them is
        // requested from the server again, except the member list when needNet is true.
        if (logPage != null && logPage.IsActive)  { logPage.RefreshContent(); }
        // RefreshMemberListPage(null) passes a null callback, so CurShowPage, the selected button
        // and curBtnItem are left as they were.
        if (memberListPage != null && memberListPage.IsActive) { if (needNet) { RefreshMemberListPage(null); } else { memberListPage.RefreshContent(); } }
        if (boxPage != null && boxPage.IsActive) { boxPage.RefreshContent(); }
        if (friendListPage != null && friendListPage.IsActive) { friendListPage.RefreshContent(); }
        if (friendReqPage != null && friendReqPage.IsActive) { friendReqPage.RefreshContent(); }
        if (friendAddPage != null && friendAddPage.IsActive)  { friendAddPage.RefreshContent(); }
    }

    /// <summary>刷新一键赠送按钮是否显示</summary>
    public void RefreshFriendOneKey()
    {
        if (friendListPage != null && friendListPage.IsActive) { friendListPage.RefreshOneKey(); }
    }

    public void OnItemButtonClick(UnionCtrBtnItem item)
    {
        curBtnItem = item;
        // Each branch passes succeedCall, so the switch to the new page waits for that page's
        // server data.
        switch (item.Page)
        {
            case UFPageType.UnionLogPage: RefreshLogPage(succeedCall); break;
            case UFPageType.UnionListPage: RefreshMemberListPage(succeedCall); break;
            case UFPageType.UnionBoxPage: RefreshBoxPage(succeedCall); break;
            case UFPageType.FriendListPage: RefreshFriendListPage(succeedCall); break;
            case UFPageType.FriendReqPage: RefreshFriendReqPage(succeedCall); break;
            case UFPageType.FriendAddPage: RefreshFriendAddPage(succeedCall); break;
        }
    }

    public void RefreshButtonRedPt()
    {
        // Red points are updated on every button; the log page gets its own check only while it is
        // shown.
        foreach (var item in btnGroup.CurList) { item.UpdatePageRedPt(); }
        if (logPage != null && logPage.IsActive) { logPage.CheckUnionRedPt(); }
    }
    private void succeedCall()
    {
        // Hiding the other pages first and then recording CurShowPage leaves exactly one created
        // page active.
        CloseOtherUI(curBtnItem.Page);
        CurShowPage = curBtnItem.Page;
        btnGroup.setSelectItem(curBtnItem);
        curBtnItem.Refresh(curBtnItem.Page);
    }

    public void CloseOtherUI(UFPageType pageType)
    {
        // Pages not yet created are skipped; every created page is set active exactly when its
        // type matches.
        if (logPage != null) { logPage.IsActive = pageType == UFPageType.UnionLogPage; }
        if (memberListPage != null) { memberListPage.IsActive = pageType == UFPageType.UnionListPage; }
        if (boxPage != null) { boxPage.IsActive = pageType == UFPageType.UnionBoxPage; }
        if (friendListPage != null) { friendListPage.IsActive = pageType == UFPageType.FriendListPage; }
        if (friendReqPage != null) { friendReqPage.IsActive = pageType == UFPageType.FriendReqPage; }
        if (friendAddPage != null) { friendAddPage.IsActive = pageType == UFPageType.FriendAddPage; }
    }

    #region 页面逻辑处理

    /// <summary>工会日志</summary>
    private void RefreshLogPage(Action callBack)
    {
        // Each page is taken from PreLoadMgr the first time and kept hidden until succeedCall
        // shows it.
        if (logPage == null)
        {
            logPage = PreLoadMgr.Instance.GetPreUIBindClass<UnionLogPage>(parent.transform, "Union_LogPage");
            logPage.IsActive = false;
        }
        // The log and member pages both fetch guild info for the player's own guild id before
        // filling.
        Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UnionModel>.Instance.MyUnionID, () =>
        {
            logPage.RefreshContent(callBack);
        });
    }

    /// <summary>公会成员</summary>
    private void RefreshMemberListPage(Action callBack)
    {
        if (memberListPage == null)
        {
            memberListPage = PreLoadMgr.Instance.GetPreUIBindClass<UnionMemberListPage>(parent.transform, "Union_ListPage");
            memberListPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UnionModel>.Instance.MyUnionID, () =>
        {
            memberListPage.RefreshContent(callBack);
        });
    }

    /// <summary>公会宝箱</summary>
    private void RefreshBoxPage(Action callBack)
    {
        if (boxPage == null)
        {
            boxPage = PreLoadMgr.Instance.GetPreUIBindClass<UnionBoxPage>(parent.transform, "Union_BoxPage");
            boxPage.IsActive = false;
        }

        Singleton<NetMsgControl>.Instance.RequestGuildBoxInfo(() => { boxPage.RefreshContent(callBack); });
    }

    /// <summary>好友列表</summary>
    private void RefreshFriendListPage(Action callBack)
    {
        if (friendListPage == null)
        {
            friendListPage = PreLoadMgr.Instance.GetPreUIBindClass<FriendListPage>(parent.transform, "Friend_ListPage");
            friendListPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendList(() =>
        {
            friendListPage.RefreshContent(callBack);
        });
    }

    /// <summary>好友请求</summary>
    private void RefreshFriendReqPage(Action callBack)
    {
        if (friendReqPage == null)
        {
            friendReqPage = PreLoadMgr.Instance.GetPreUIBindClass<FriendRequestPage>(parent.transform, "Friend_RequestPage");
            friendReqPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendCheckList(() =>
        {
            friendReqPage.RefreshContent(callBack);
        });
    }

    /// <summary>好友添加</summary>
    private void RefreshFriendAddPage(Action callBack)
    {
        if (friendAddPage == null)
        {
            friendAddPage = PreLoadMgr.Instance.GetPreUIBindClass<FriendAddPage>(parent.transform, "Friend_AddPage");
            friendAddPage.IsActive = false;
        }

        // The add tab asks for recommendations on every open before drawing.
        Singleton<NetMsgControl>.Instance.RequestFriendRecommend(() =>
        {
            friendAddPage.RefreshContent(callBack);
        });
    }
    #endregion

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
    }

    public override void Update()
    {
        base.Update();
        // Per-frame updates are forwarded only to pages that are created and active.
        if (logPage != null && logPage.IsActive)             { logPage.Update(); }
        if (memberListPage != null && memberListPage.IsActive) { memberListPage.Update(); }
        if (boxPage != null && boxPage.IsActive)             { boxPage.Update(); }
        if (friendListPage != null && friendListPage.IsActive) { friendListPage.Update(); }
        if (friendReqPage != null && friendReqPage.IsActive)  { friendReqPage.Update(); }
        if (friendAddPage != null && friendAddPage.IsActive)  { friendAddPage.Update(); }
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public override void Destroy()
    {
        base.Destroy();
        // Selection state is cleared before the pages are released, so no selection carries over
        // into the next open.
        clearData();
        DestroyChild();
    }

    public void clearData()
    {
        CurShowPage = UFPageType.None;
        curBtnItem = null;
    }

    private void DestroyChild()
    {
        // Each page is closed and its transform returned to PreLoadMgr. The fields are then
        // nulled, so the next selection loads a new instance.
        if (memberListPage != null) { memberListPage.CloseUI(); PreLoadMgr.Instance.PutPreInstUI(memberListPage.Trans); }
        if (logPage       != null)  { logPage.CloseUI();        PreLoadMgr.Instance.PutPreInstUI(logPage.Trans); }
        if (boxPage       != null)  { boxPage.CloseUI();        PreLoadMgr.Instance.PutPreInstUI(boxPage.Trans); }

        if (friendListPage != null) { friendListPage.CloseUI(); PreLoadMgr.Instance.PutPreInstUI(friendListPage.Trans); }
        if (friendReqPage != null)  { friendReqPage.CloseUI();  PreLoadMgr.Instance.PutPreInstUI(friendReqPage.Trans); }
        if (friendAddPage != null)  { friendAddPage.CloseUI();  PreLoadMgr.Instance.PutPreInstUI(friendAddPage.Trans); }

        memberListPage = null;
        logPage = null;
        boxPage = null;
        friendListPage = null;
        friendReqPage = null;
        friendAddPage = null;
    }
}
