/*
 * Drives the guild and friends panel the way a player would and checks both what the panel shows
 * and what GameServer.Instance.State holds afterwards. The constructor logs in as 100101 and opens
 * UnionCenterView. Tab clicks one tab button under UnionFriendControlPage/grid and hands back the
 * right-hand area. Each fact then reads labels and toggles from that area. Tab buttons and list
 * rows are both named by three-digit indexes, so tab 4 is "004" and the first row is "000". Every
 * click that needs a reply is followed by Sandbox.Tick, so the reply is handled before the asserts
 * read anything.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The friends and guild panel: each tab's load, and the rules of adding, gifts and the ranking.
[Collection("engine")]
public class FriendTests
{
    /// <summary>
    /// Every fact starts from Sandbox.Fresh with the panel open as player 100101; the two ticks let
    /// what ShowUI starts finish before a fact reads the panel.
    /// </summary>
    public FriendTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionCenterView);
        Sandbox.Tick(2);
    }

    /// <summary>
    /// Tabs 0 to 2 are the guild log, member list and box; tabs 3 to 5 are the friend list,
    /// requests and add page. The index is padded to three digits, so 4 gives "004".
    /// </summary>
    static Transform Tab(int index)
    {
        Transform grid = UnionCenterView.Instance.Trans.Find("UnionFriendControlPage/grid");
        UICamera.Notify(grid.Find(index.ToString("D3")).gameObject, "OnClick", null);
        // Running frames for APanelBase.ClickInterval puts a following click outside the click
        // interval, so several Tab calls in a row each take effect.
        Frame.Run(APanelBase.ClickInterval);
        Sandbox.Tick(2);
        return UnionCenterView.Instance.Trans.Find("UnionFriendControlPage/right");
    }

    /// <summary>
    /// Gathers the named label's text from each active row of the page's grid, in grid order.
    /// Hidden rows are skipped, so a list whose rows are all hidden gives an empty list rather than
    /// stale texts.
    /// </summary>
    static List<string> Labels(Transform page, string label)
    {
        List<string> list = new List<string>();
        foreach (Transform row in page.Find("grid"))
            if (row.gameObject.activeSelf) list.Add(row.Find(label).GetComponent<UILabel>().text);
        return list;
    }

    [Fact]
    public void GuildTabsShowTheLogMembersAndBox()
    {
        // The log shown on opening is seen: its tab has no red point.
        Assert.False(RedPoint(0).activeSelf);
        Transform right = Tab(0);
        Assert.Equal(new[] { "B: x" }, Labels(right.Find("Union_LogPage"), "Label").ToArray());
        right = Tab(1);
        Assert.Equal(2, Labels(right.Find("Union_ListPage"), "Label").Count);
        Assert.StartsWith("B  会长", Labels(right.Find("Union_ListPage"), "Label")[0]);
        right = Tab(2);
        // Box points read as current over needed; at 10 of 100 the claim button stays hidden.
        Assert.Equal("10/100", right.Find("Union_BoxPage/Label_Points").GetComponent<UILabel>().text);
        Assert.False(right.Find("Union_BoxPage/Button_Get").gameObject.activeSelf);
    }

    [Fact]
    public void AFullGuildBoxIsClaimedOnce()
    {
        // Raising the server's box points to the full 100 before the tab loads makes the box
        // claimable, so its tab shows a red point.
        GameServer.Instance.State.guilds[0].boxPoints = 100;
        Transform box = Tab(2).Find("Union_BoxPage");
        Assert.True(RedPoint(2).activeSelf);
        UICamera.Notify(box.Find("Button_Get").gameObject, "OnClick", null);
        Sandbox.Tick(4);
        Assert.Equal("宝箱已领取", box.Find("Label_State").GetComponent<UILabel>().text);
        Assert.False(box.Find("Button_Get").gameObject.activeSelf);
        Assert.False(RedPoint(2).activeSelf);
        Assert.Equal(140, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond));

        // A second claim sent straight through NetMsgControl never runs its success callback, so
        // the box pays only once.
        bool again = false;
        Singleton<NetMsgControl>.Instance.RequestGuildBoxReward(() => again = true);
        Sandbox.Tick(2);
        Assert.False(again);
    }

    [Fact]
    public void ARequestAcceptedMakesFriendsOnBothSidesAndARefusedOneGoes()
    {
        // This is the server's own list, so the lookups below read the state left by the agree and
        // refuse requests.
        List<ServerPlayer> players = GameServer.Instance.State.players;
        Transform requests = Tab(4).Find("Friend_RequestPage");
        Assert.True(RedPoint(4).activeSelf);
        // The only pending request comes from 100203; agreeing empties the list, clears the tab's
        // red point and adds each player to the other's friends.
        UICamera.Notify(requests.Find("grid/000/Button_Agree").gameObject, "OnClick", null);
        Sandbox.Tick(4);
        Assert.Empty(Labels(requests, "Label_Info"));
        Assert.False(RedPoint(4).activeSelf);
        Assert.Contains(100203, players.Find(p => p.uid == 100101).friends);
        Assert.Contains(100101, players.Find(p => p.uid == 100203).friends);

        // A request from 100204 is put straight into the server state; calling Tab(4) again
        // reloads the page so its row appears.
        players.Find(p => p.uid == 100101).friendRequests.Add(100204);
        requests = Tab(4).Find("Friend_RequestPage");
        UICamera.Notify(requests.Find("grid/000/Button_Refuse").gameObject, "OnClick", null);
        Sandbox.Tick(4);
        Assert.Empty(Labels(requests, "Label_Info"));
        Assert.Empty(players.Find(p => p.uid == 100101).friendRequests);
        Assert.DoesNotContain(100204, players.Find(p => p.uid == 100101).friends);
    }

    /// <summary>
    /// Finds the RedPoint child under the tab button with the same three-digit name that Tab uses;
    /// its activeSelf tells whether that tab marks something to do.
    /// </summary>
    static GameObject RedPoint(int tab)
    {
        return UnionCenterView.Instance.Trans.Find("UnionFriendControlPage/grid/" + tab.ToString("D3") + "/RedPoint").gameObject;
    }

    [Fact]
    public void FriendTabsShowTheRankingTheRequestsAndRecommendations()
    {
        Transform list = Tab(3).Find("Friend_ListPage");
        // Names come in ranking order, and only the first row's rank icon is checked as shown.
        Assert.Equal(new[] { "A", "测试员", "B" }, Labels(list, "Label_name").ToArray());
        Assert.True(list.Find("grid/000/rank_icon").gameObject.activeSelf);
        Assert.False(list.Find("grid/001/Button_give").gameObject.activeSelf);

        Transform requests = Tab(4).Find("Friend_RequestPage");
        Assert.Single(Labels(requests, "Label_Info"));

        Transform add = Tab(5).Find("Friend_AddPage");
        // The recommendations hold three ids and never 100201, who is already a friend; btn_batch
        // swaps in a different set.
        List<string> first = Labels(add, "Label_id");
        Assert.Equal(3, first.Count);
        Assert.DoesNotContain("100201", first);
        UICamera.Notify(add.Find("btn_batch").gameObject, "OnClick", null);
        Sandbox.Tick(2);
        Assert.NotEqual(first, Labels(add, "Label_id"));
    }

    /// <summary>
    /// Reads the Toast label under UIRoot, which holds the text of the last toast shown.
    /// </summary>
    static string Toast()
    {
        return Singleton<UIMgr>.Instance.UIRoot.transform.Find("Toast").GetComponent<UILabel>().text;
    }

    [Fact]
    public void AddingRefusesTheEmptyIdZeroOneselfAndFriends()
    {
        Transform add = Tab(5).Find("Friend_AddPage");
        UIInput input = add.Find("input").GetComponent<UIInput>();
        GameObject search = add.Find("btn_search").gameObject;

        // With the input still empty, the search is refused with a toast; after that, "0" is
        // refused as an invalid id.
        UICamera.Notify(search, "OnClick", null);
        Assert.Equal("请输入要搜索的玩家ID", Toast());
        input.value = "0";
        Frame.Run(APanelBase.ClickInterval);
        UICamera.Notify(search, "OnClick", null);
        Assert.Equal("输入的玩家ID不合法", Toast());

        // Each id is searched and the first result's add button is clicked. 100101 is the player
        // itself and 100201 is already a friend, so only 100204 ends with a request, and applyDone
        // marks that last row.
        foreach (string id in new[] { "100101", "100201", "100204" })
        {
            input.value = id;
            Frame.Run(APanelBase.ClickInterval);
            UICamera.Notify(search, "OnClick", null);
            Sandbox.Tick(2);
            UICamera.Notify(add.Find("grid/000/Button_add").gameObject, "OnClick", null);
            Sandbox.Tick(2);
        }
        Assert.True(add.Find("grid/000/applyDone").gameObject.activeSelf);
        Assert.Contains(100101, GameServer.Instance.State.players.Find(p => p.uid == 100204).friendRequests);
        Assert.DoesNotContain(100101, GameServer.Instance.State.players.Find(p => p.uid == 100201).friendRequests);
    }

    [Fact]
    public void GiftsGoOncePerFriendAndOneKeyGivesTheRest()
    {
        Tab(3);
        FriendModel friends = Singleton<FriendModel>.Instance;
        // The success callback marks 100201 as given in FriendModel. HaveGive stays true while
        // some friend is still left to be given.
        Singleton<NetMsgControl>.Instance.RequestFriendGive(100201, () => friends.UpdateGiveFriend(100201));
        Sandbox.Tick(2);
        Assert.True(friends.IsGiveByUid(100201));
        Assert.True(friends.HaveGive());

        bool again = false;
        // A second gift to the same friend never runs its callback.
        Singleton<NetMsgControl>.Instance.RequestFriendGive(100201, () => again = true);
        Sandbox.Tick(2);
        Assert.False(again);

        // Uid 0 gives to every friend not yet given, and UpdataAllGive marks them all. HaveGive
        // then turns false, and friend 100202 ends with 50 SYSTEMGOLD on the server.
        Singleton<NetMsgControl>.Instance.RequestFriendGive(0, friends.UpdataAllGive);
        Sandbox.Tick(2);
        Assert.False(friends.HaveGive());
        Assert.Equal(50, GameServer.Instance.State.players.Find(p => p.uid == 100202).Get((int)GoodsType.SYSTEMGOLD));
    }
}
