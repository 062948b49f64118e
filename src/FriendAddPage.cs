/*
 * Runs the add-friend tab, a grid of FriendAddItem rows that shows either the recommendation list
 * from FriendModel or a single search result. The change button asks the server for new
 * recommendations and redraws the grid. The search button validates the typed id, asks the server,
 * then shows FriendModel.SearchFriend as the only row. The parent page calls RefreshContent after
 * recommendations arrive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>好友添加页/// </summary>
public class FriendAddPage : AItemBase
{
    private GameObject btn_batch;
    private GameObject btn_search;

    private UIInput input;
    private UIScrollView scrollView;

    private UILabel lb_change;
    private UILabel lb_search;
    private UILabel lb_searchTips;
    private UILabel lb_createTip;
    private UILabel lb_input;

    /// <summary>
    /// The list last handed to the grid, replaced either by the recommendations or by a one-element
    /// search result.
    /// </summary>
    private List<GayfriendInfo> itemDate;
    private UIGridGroup<FriendAddItem> itemGroup;

    public FriendAddPage() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        this.btn_batch = UIUtility.Control("btn_batch", this.m_gameobj);
        this.btn_search = UIUtility.Control("btn_search", this.m_gameobj);
        this.input = UIUtility.GetComponent<UIInput>(Trans, "input");
        this.scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "sv");

        this.itemGroup = new UIGridGroup<FriendAddItem>();
        this.itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));

        UIUtility.BindClickEvent(btn_batch, OnClick);
        UIUtility.BindClickEvent(btn_search, OnClick);

        // The input is capped at the digit count of the player's own id; for example, an id of
        // 123456 allows 6 characters.
        input.characterLimit = Singleton<UserModel>.Instance.UserId.ToString().Length;
        EventDelegate.Add(input.onChange, delegate() { });

        lb_change = UIUtility.GetComponent<UILabel>(btn_batch.transform, "label_batch");
        lb_search = UIUtility.GetComponent<UILabel>(btn_search.transform, "Label_search");
        lb_searchTips = UIUtility.GetComponent<UILabel>(Trans, "Label_bg");
        lb_createTip = UIUtility.GetComponent<UILabel>(Trans, "Label_tips");
        lb_input = UIUtility.GetComponent<UILabel>(input.transform, "Label_input");
    }

    public void RefreshContent(Action callBack = null)
    {
        RefreshChild();
        RefreshLabel();
        // Only a caller that passes a callback gets the scroll reset before the callback runs;
        // OnChangeNext resets the scroll after its own redraw instead.
        if (callBack != null) { scrollView.ResetPosition(); callBack(); callBack = null; }
    }
    private void RefreshChild()
    {
        itemDate = Singleton<FriendModel>.Instance.GetFriendRecommendList();
        itemGroup.DefaultRefresh(itemDate);
    }

    private void OnChangeNext()
    {
        //重新请求好友推荐列表
        Singleton<NetMsgControl>.Instance.RequestFriendRecommend(() =>
        {
            RefreshContent();
            scrollView.ResetPosition();
        });
    }
    private void OnSearch()
    {
        if (string.IsNullOrEmpty(input.value))
        {
            DebugManager.AlertMsg("请输入要搜索的玩家ID",true);
            return;
        }
        // TryParse leaves id at 0 when the text is not a number, so "abc" and "0" both reach the
        // invalid-id alert below, while a value such as 42 goes on to the request.
        long id = 0;
        long.TryParse(input.value, out id);

        if (id == 0)
        {
            DebugManager.AlertMsg("输入的玩家ID不合法",true);
            return;
        }

        Singleton<NetMsgControl>.Instance.RequestFriendSearch(id, () =>
        {
            // The grid is rebuilt with exactly one entry, the player that FriendModel holds for
            // the search.
            itemDate = new List<GayfriendInfo>() { Singleton<FriendModel>.Instance.SearchFriend };
            this.itemGroup.DefaultRefresh(itemDate);
            scrollView.ResetPosition();
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;

        if (obj.Equals(this.btn_batch))
        {
            OnChangeNext();
        }
        else if (obj.Equals(this.btn_search))
        {
            OnSearch();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_change, StrUtil.GetText("换一批"));
        UIUtility.Safe_NGUI(ref lb_search, StrUtil.GetText("搜索"));
        UIUtility.Safe_NGUI(ref lb_searchTips, StrUtil.GetText("搜索玩家:"));
        UIUtility.Safe_NGUI(ref lb_createTip, StrUtil.GetText("我们为您推荐了一些玩家:"));

        input.defaultText = StrUtil.GetText("输入您想要搜索的玩家ID");
    }
}
