/*
 * Hosts a UnionFriendControlPage and gives it the tab list on each Refresh. The three guild tabs
 * come first when UnionModel.HaveUnion is set, and the three friend tabs always follow. Update,
 * refresh, one-key and close calls are passed on to the page.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The friends and guild panel: its tabs (the guild's only for a guild member) and their pages.</summary>
public class UnionCenterView : APanelBase
{
    private UnionFriendControlPage page;
    private GameObject Button_Close;

    public UnionCenterView()
    {
        isFilm = true;
    }

    public static UnionCenterView Instance
    {
        get { return Singleton<UnionCenterView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        page = new UnionFriendControlPage();
        page.setObj(Control("UnionFriendControlPage"));
        Button_Close = Control("Button_Close");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        List<UFPageType> pages = new List<UFPageType>();
        if (Singleton<UnionModel>.Instance.HaveUnion)
            pages.AddRange(new[] { UFPageType.UnionLogPage, UFPageType.UnionListPage, UFPageType.UnionBoxPage });
        pages.AddRange(new[] { UFPageType.FriendListPage, UFPageType.FriendReqPage, UFPageType.FriendAddPage });
        // RefreshButtonRedPt is passed as the callback, so the red points update after the page
        // gets its tabs.
        page.RefreshContent(pages, page.RefreshButtonRedPt);
    }

    public override void Update()
    {
        base.Update();
        page.Update();
    }

    public void RefreshFriendOneKey()
    {
        page.RefreshFriendOneKey();
    }

    public void RefreshCurOpenPage()
    {
        page.RefreshCurOpenPage(true);
        // The red points are updated again after the open tab refreshes, since a claim or request
        // there can change them.
        page.RefreshButtonRedPt();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick() && (obj.Equals(Button_Close) || obj.Equals(alx)))
            CloseUI();
    }

    public override void CloseUI()
    {
        // The page is closed before the panel's own close.
        page.CloseUI();
        base.CloseUI();
    }
}
