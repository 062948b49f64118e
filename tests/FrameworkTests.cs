/*
 * Tests the UI framework without a login: select-grid groups over a UIGrid that starts with one
 * child, click throttling, text lookup and formatting, time formats, LimitList, and the tip and
 * reminder dialogs, whose buttons are pressed by sending OnClick through UICamera.Notify.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The UI framework rules the panels and items rest on.
[Collection("engine")]
public class FrameworkTests
{
    public FrameworkTests()
    {
        Sandbox.Fresh();
    }

    /// <summary>
    /// Records what the group calls on it: Refresh names the object after its data, so sorting by
    /// name orders the rows, and selection sets selected to 1 or 0.
    /// </summary>
    class Row : ASelectItemBase
    {
        public string text;
        public int selected;

        public override void Refresh<T>(T data) { text = data.ToString(); m_gameobj.name = text; }
        public override void InSelect() { selected = 1; }
        public override void NoSelect() { selected = 0; }
    }

    static GameObject Grid()
    {
        GameObject grid = new GameObject("grid");
        grid.AddComponent<UIGrid>();
        new GameObject("item").transform.SetParent(grid.transform);
        return grid;
    }

    [Fact]
    public void GroupBuildsOneItemPerRowInTheGridOrderAndReusesThem()
    {
        GameObject grid = Grid();
        UISelectGridGroup<Row> group = new UISelectGridGroup<Row>();
        // SortByNameUp orders the children by name, so the rows for c, a, b are laid out a, b, c
        // from left to right.
        group.setObj(grid, SortUtility.SortByNameUp);

        group.DefaultRefresh(new List<string> { "c", "a", "b" });
        Assert.Equal(3, group.CurList.Count);
        List<Transform> order = grid.GetComponent<UIGrid>().GetChildList();
        Assert.Equal(new[] { "a", "b", "c" }, order.ConvertAll(t => t.name));
        Assert.True(order[0].localPosition.x < order[1].localPosition.x);

        // A shorter list keeps the three items and only the first stays active.
        group.DefaultRefresh(new List<string> { "x" });
        Assert.Equal(3, group.CurList.Count);
        Assert.Equal(new[] { true, false, false }, group.CurList.ConvertAll(i => i.IsActive));
    }

    [Fact]
    public void SelectionMovesFromItemToItem()
    {
        UISelectGridGroup<Row> group = new UISelectGridGroup<Row>();
        group.setObj(Grid());
        group.DefaultRefresh(new List<int> { 1, 2 });

        // Selecting by item and then by index moves the selection: the first row is deselected and
        // the second selected; null clears the index to -1 and deselects the second row.
        group.setSelectItem(group.CurList[0]);
        group.SelectItemIndex = 1;
        Assert.Equal((0, 1), (group.CurList[0].selected, group.CurList[1].selected));

        group.setSelectItem(null);
        Assert.Equal(-1, group.SelectItemIndex);
        Assert.Equal(0, group.CurList[1].selected);
    }

    [Fact]
    public void CanClickRefusesAQuickSecondClick()
    {
        Row item = new Row();
        Assert.True(item.CanClick());
        // A second call right away is refused; once ClickInterval plus 0.05 seconds has passed it
        // is allowed again.
        Assert.False(item.CanClick());
        Frame.Run(APanelBase.ClickInterval + 0.05f);
        Assert.True(item.CanClick());
    }

    [Fact]
    public void TextFallsBackToItsKeyAndFormatsArguments()
    {
        // A key in the table is translated before formatting; a key not in it is returned as is
        // and still formatted, and without arguments its braces stay. StrUtil is static, so the
        // table is set back to null for later tests.
        StrUtil.SetTexts(new Dictionary<string, string> { { "第{0}名", "No. {0}" } });
        Assert.Equal("No. 3", StrUtil.GetText("第{0}名", 3));
        Assert.Equal("{0}对您说:", StrUtil.GetText("{0}对您说:"));
        Assert.Equal("猫对您说:", StrUtil.GetText("{0}对您说:", "猫"));
        StrUtil.SetTexts(null);
    }

    [Fact]
    public void TimeFormats()
    {
        // 90061 seconds is 86400 + 3600 + 60 + 1.
        Assert.Equal("1天1小时1分钟1秒", TimeUtility.SecondIntToDateStr(90061));
        Assert.Equal("30分钟", TimeUtility.SecondIntToDateStr(1800, true));
        // 3665000 ms is 3665 s, or 1 h 1 min 5 s; a negative time shows as zero.
        Assert.Equal("01:01:05", TimeUtility.TimeToDHMS(3665000, false));
        Assert.Equal("00:00:00", TimeUtility.TimeToDHMS(-5, false));
        long now = TimeUtility.LastSrvTimeNow();
        // Two days and 9.5 seconds ahead shows the 9 whole seconds.
        Assert.Equal("2天 00:00:09", TimeUtility.EndTimeToDHMS(now + 2 * 86400000L + 9500));
        Assert.Equal("5分钟", TimeUtility.LastTimeToDHMS(now - 5 * 60000 - 10));
    }

    [Fact]
    public void LimitListDropsItsOldestItemWhenFull()
    {
        // Capacity 2: the third Add drops the first item.
        LimitList<int> list = new LimitList<int>(2);
        list.Add(1);
        list.Add(2);
        list.Add(3);
        Assert.Equal(new[] { 2, 3 }, list.ToArray());
    }

    [Fact]
    public void TipViewRunsTheCallbackOfItsButtonOnce()
    {
        int ok = 0, closed = 0;
        // The close callback is set before the tip is shown; pressing Ok runs only the Ok
        // callback, once, and closes the view.
        NewTipView.Instance.CloseBtnEvent(() => closed++);
        NewTipView.Instance.ShowTip(TipType.LackRes, "抽奖券不足", "是否消耗钻石兑换抽奖券？", () => ok++, null, (int)GoodsType.DIAMOND, 50);
        Transform view = NewTipView.Instance.Trans;
        Assert.Equal("是否消耗钻石兑换抽奖券？", view.Find("Label_Content").GetComponent<UILabel>().text);
        Assert.Equal("50", view.Find("Cost/Label_Cost").GetComponent<UILabel>().text);

        UICamera.Notify(view.Find("Button_Ok").gameObject, "OnClick", null);
        Assert.False(NewTipView.Instance.IsOpen);
        Assert.Equal((1, 0), (ok, closed));
    }

    [Fact]
    public void ReminderViewWithOneButtonHidesCancelAndRunsOk()
    {
        bool ok = false;
        Singleton<UIMgr>.Instance.ShowReminderView("登录提示", "维护中", ReminderView.ButtonLayoutMode.One, () => ok = true);
        Transform view = ReminderView.Instance.Trans;
        Assert.Equal("维护中", view.Find("Label_Content").GetComponent<UILabel>().text);
        // The One layout hides the cancel button, leaving only Ok, which runs its callback and
        // closes the view.
        Assert.False(view.Find("Button_Cancel").gameObject.activeSelf);

        UICamera.Notify(view.Find("Button_Ok").gameObject, "OnClick", null);
        Assert.True(ok);
        Assert.False(ReminderView.Instance.IsOpen);
    }
}
