/*
 * Checks the reward panel that UIMgr.ShowRewardPanel opens. Rewards builds one shield entry and
 * one stone entry of a chosen size. The tests read the grid's shown items, the store-full hint and
 * the close button, which must run its callback a single time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The reward panel opened through UIMgr, on tables loaded from a sandbox filled from res/.
[Collection("engine")]
public class RewardPanelTests
{
    public RewardPanelTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
    }

    static List<ShowItemInfo> Rewards(int stone)
    {
        return new List<ShowItemInfo>
        {
            new ShowItemInfo { itemType = (int)GoodsType.SHIELD, itemNum = 90 },
            new ShowItemInfo { itemType = (int)GoodsType.STONE, itemNum = stone },
        };
    }

    [Fact]
    public void ShowsOneItemPerRewardAndRunsTheCloseCallbackOnce()
    {
        int closed = 0;
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, Rewards(10), 0, () => closed++);
        Transform grid = GetRewardTwoView.Instance.Trans.Find("grid");

        List<string> nums = new List<string>(), icons = new List<string>();
        foreach (Transform item in grid)
        {
            // Inactive grid items are skipped, so only the rewards shown are counted.
            if (!item.gameObject.activeSelf) continue;
            nums.Add(item.Find("Label_num").GetComponent<UILabel>().text);
            icons.Add(item.Find("item1_icon").GetComponent<UISprite>().spriteName);
        }
        Assert.Equal(new[] { "+1小时30分钟", "+10" }, nums.ToArray());
        Assert.Equal(new[] { "common_goods_6", "common_goods_4" }, icons.ToArray());
        Assert.False(GetRewardTwoView.Instance.Trans.Find("hint").gameObject.activeSelf);

        GameObject sure = GetRewardTwoView.Instance.Trans.Find("Button_sure").gameObject;
        UICamera.Notify(sure, "OnClick", null);
        // A second click on the closed panel does not run the callback again.
        UICamera.Notify(sure, "OnClick", null);
        Assert.Equal(1, closed);
        Assert.False(GetRewardTwoView.Instance.IsOpen);
    }

    [Fact]
    public void WarnsWhenARewardFillsTheStoneStore()
    {
        // The room left is capacity minus current stone. A reward that exactly fills the store
        // shows the hint, so reaching capacity is enough to trigger it.
        long room = Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.Stone) - Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone);
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, Rewards((int)room), 0);
        Assert.True(GetRewardTwoView.Instance.Trans.Find("hint").gameObject.activeSelf);
    }
}
