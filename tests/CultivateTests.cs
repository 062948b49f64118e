/*
 * Tests the home guard menu through its UI: each test starts logged in as 100101 in home mode,
 * taps an entity by its "Entity_" object name, reads the shown entries from the menu grid, and
 * clicks an entry by its position there. GameServer calls change the server's copy of the player
 * directly, while the Singleton models hold the client's copy, so a test that needs both to agree
 * changes both. Ticks after each click let replies and view refreshes land before the asserts, and
 * the seed's numbers (100 gold, 80 diamonds) underlie the worked sums in the checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The guard menu over a tapped home entity: its entries, the handbook, upgrades and their
// speed-up and cancel, skins, and the guard change. The seed's player has guard 11 (201, level 2,
// skin 20103), vision guard 12 (201, level 1) and guard 13 (202), at map level 2.
[Collection("engine")]
public class CultivateTests
{
    public CultivateTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
        // Two ticks after the switch let home mode build its entities before any tap.
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        Sandbox.Tick(2);
    }

    static List<string> Tap(long onlyId)
    {
        Sandbox.Click("Entity_" + onlyId);
        Sandbox.Tick(2);
        return Entries();
    }

    static List<string> Entries()
    {
        List<string> names = new List<string>();
        Transform grid = CultivateChooseView.Instance.Trans.Find("grid");
        // Only active children count, so entries the menu hides drop out and the list positions
        // match the object names Choose clicks.
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).gameObject.activeSelf)
                // The helper-time entry shows its timer in place of its name.
                names.Add(grid.GetChild(i).Find("choose_time").gameObject.activeSelf ? "精灵时间" : grid.GetChild(i).Find("choose_name").GetComponent<UILabel>().text);
        return names;
    }

    static void Choose(string entry)
    {
        // Entry objects are named "choose00" plus their position; an entry not shown gives IndexOf
        // -1 and so a name no object has.
        Sandbox.Click("choose00" + Entries().IndexOf(entry));
        Sandbox.Tick(2);
    }

    static string Label(APanelBase panel, string path)
    {
        return panel.Trans.Find(path).GetComponent<UILabel>().text;
    }

    // Clicks a change item, then its change button.
    static void Change(int index)
    {
        // Items sit under BigTable named "00" plus their index, as 000 and 001.
        Transform item = CultivateChangeView.Instance.Trans.Find("BigTable/00" + index);
        // OnClick is sent straight to the item and then to its change button, without going
        // through a pointer.
        UICamera.Notify(item.gameObject, "OnClick", null);
        UICamera.Notify(item.Find("btn_change").gameObject, "OnClick", null);
        Sandbox.Tick(2);
    }

    static string Toast()
    {
        // The toast is the label named Toast under the UI root; its text is whatever was shown
        // last.
        return Singleton<UIMgr>.Instance.UIRoot.transform.Find("Toast").GetComponent<UILabel>().text;
    }

    [Fact]
    public void HandbookEntryShowsTheTappedGuard()
    {
        Tap(11);
        Choose("图鉴");
        Assert.True(HandbookView.Instance.IsOpen);
        Assert.Equal("岗哨", Label(HandbookView.Instance, "Label_Name"));
        Assert.Contains("2", Label(HandbookView.Instance, "Label_Level"));
    }

    [Fact]
    public void UpgradeStartsThenTheMenuOffersSpeedUpWhichFinishesItForDiamonds()
    {
        // The seed's 100 gold plus these 1000 make the 1100 of the later check, less the 300 the
        // upgrade costs.
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.GrowGold, 1000);
        Assert.Equal(new[] { "图鉴", "升级", "皮肤", "更换" }, Tap(12));
        Choose("升级");
        Sandbox.Click("Button_Upgrade");
        Sandbox.Tick(2);
        Assert.True(Singleton<ElementModel>.Instance.GetElementInfoById(12).IsUpgrade);
        Assert.Equal(1100 - 300, Singleton<UserModel>.Instance.GrowGold);

        // While the upgrade runs, speed-up and cancel take the place of upgrade.
        Assert.Equal(new[] { "图鉴", "加速", "取消", "皮肤", "更换" }, Tap(12));
        Choose("加速");
        Sandbox.Click("Button_Upgrade");
        Sandbox.Tick(2);
        Assert.Equal(2, Singleton<ElementModel>.Instance.GetElementInfoById(12).Level);
        // The seed's 80 diamonds less the 4 the speed-up cost.
        Assert.Equal(80 - 4, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond));
    }

    [Fact]
    public void UpgradedGuardHasItsNewLevelInTheLayoutsItIsPlacedIn()
    {
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.GrowGold, 1000);
        Singleton<NetMsgControl>.Instance.RequestUpgradeElement(13, null);
        Sandbox.Tick(2);
        // Both the client's defense layout at position 2 and the server's layout at pos 2 must
        // hold guard 13 at level 2.
        Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(13, 2, (int)AccelerateType.DiamondFinish, null, null);
        Sandbox.Tick(2);
        Assert.Equal(2, Singleton<UserModel>.Instance.GetDefenseInfo(2).units.Find(u => u.onlyId == 13).level);
        Assert.Equal(2, GameServer.Instance.CurrentPlayer.layouts.Find(l => l.pos == 2).units.Find(u => u.onlyId == 13).level);
    }

    [Fact]
    public void CancelAsksFirstThenRefundsHalfAndRollsTheEntityBack()
    {
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.GrowGold, 1000);
        Singleton<NetMsgControl>.Instance.RequestUpgradeElement(12, null);
        Sandbox.Tick(2);
        Entity entity = HomeMode.instant.GetEntity(12);
        entity.Refresh();
        Assert.EndsWith("升级中", entity.NameTag.StateLabel.text);

        // A speed-up refused for want of diamonds leaves the cancel free to go.
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.Diamond, -80);
        Tap(12);
        Choose("加速");
        Sandbox.Click("Button_Upgrade");
        Sandbox.Tick(2);
        Assert.Equal("钻石不足", Toast());
        Choose("取消");
        // Cancel first opens the confirm tip; only its Ok button cancels.
        Assert.True(NewTipView.Instance.IsOpen);
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        // 1100 gold less the 300 upgrade cost leaves 800; the cancel gives back half, 150.
        Assert.Equal(800 + 150, Singleton<UserModel>.Instance.GrowGold);
        Assert.False(Singleton<ElementModel>.Instance.GetElementInfoById(12).IsUpgrade);
        Assert.Equal("岗哨 Lv1", entity.NameTag.StateLabel.text);
        Assert.Equal(new[] { "图鉴", "升级", "皮肤", "更换" }, Entries());
    }

    [Fact]
    public void AnUpgradeEndsOnTheGameClockOnTheBoardInTheMenuAndOnTheServer()
    {
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.GrowGold, 1000);
        Singleton<NetMsgControl>.Instance.RequestUpgradeElement(12, null);
        Sandbox.Tick(2);
        Tap(12);
        // upgradeEndTime is in milliseconds, so the gap is turned into seconds and one more is
        // added; an end 60000 ms away runs the clock for 61 seconds.
        Frame.Run((Singleton<ElementModel>.Instance.GetElementInfoById(12).upgradeEndTime - TimeUtility.LastSrvTimeNow()) / 1000f + 1);
        Sandbox.Tick();
        Assert.Equal("岗哨 Lv2", HomeMode.instant.GetEntity(12).NameTag.StateLabel.text);
        // The menu open for the guard stays open with its new entries.
        Assert.True(CultivateChooseView.Instance.ItemIsShow);
        Assert.Equal(new[] { "图鉴", "升级", "皮肤", "更换" }, Entries());
        Assert.Equal(2, GameServer.Instance.CurrentPlayer.elements.Find(e => e.onlyId == 12).level);
    }

    [Fact]
    public void ClosingTheMenuLetsTheHomeViewSwingAgain()
    {
        Tap(11);
        Assert.False(Singleton<UIMgr>.Instance.IsOnlyHomeView);
        Sandbox.Click("Button_Close");
        Assert.True(Singleton<UIMgr>.Instance.IsOnlyHomeView);
    }

    [Fact]
    public void MenuLeavesOutCancelWhenIdleChangeForNoVisionOrABuildAndCatTimeWhenItsTimerIsOver()
    {
        // Guard 11 has no change entry while vision guard 12 does.
        Assert.Equal(new[] { "图鉴", "升级", "皮肤" }, Tap(11));
        Assert.Equal(new[] { "图鉴", "升级", "皮肤", "更换" }, Tap(12));

        ElementDataInfo building = Singleton<ElementModel>.Instance.GetElementInfoById(12);
        // Level 0 with a future end time makes 12 a guard under construction, and RefreshContent
        // redraws the menu from the edited info without a new tap.
        building.Level = 0;
        building.upgradeEndTime = TimeUtility.LastSrvTimeNow() + 60000;
        CultivateChooseView.Instance.RefreshContent(building, new UnitsData(), false, false);
        Assert.Equal(new[] { "图鉴", "加速", "取消", "皮肤" }, Entries());

        // Entity 1 shows its timer entry only while yellowEndTime is still ahead of the server
        // clock.
        Assert.Equal(new[] { "图鉴", "升级", "皮肤" }, Tap(1));
        Singleton<UserModel>.Instance.UserInfo.yellowEndTime = TimeUtility.LastSrvTimeNow() + 60000;
        Assert.Equal(new[] { "图鉴", "升级", "皮肤", "精灵时间" }, Tap(1));
    }

    [Fact]
    public void SkinEntryUsesAnOwnedSkinAndBuysOrSendsToGetOneNotOwned()
    {
        Tap(11);
        Choose("皮肤");
        // The same item object is reused by the later checks, so the view keeps its items across
        // taps.
        Transform item = CultivateSkinView.Instance.Trans.Find("BigTable/000");
        Assert.Equal("启用皮肤", item.Find("Label_Hint").GetComponent<UILabel>().text);
        Sandbox.Click("Sprite_BuyAndUse");
        Sandbox.Tick(2);
        Assert.False(CultivateSkinView.Instance.IsOpen);

        // Not owned, 20103 is bought for 300 diamonds, then used.
        Singleton<UserModel>.Instance.Skins.Remove(20103);
        GameServer.Instance.CurrentPlayer.skins.Remove(20103);
        Tap(11);
        Choose("皮肤");
        Assert.Equal("购买并启用", item.Find("Label_Hint").GetComponent<UILabel>().text);
        Sandbox.Click("Sprite_BuyAndUse");
        Sandbox.Tick(2);
        // 80 diamonds are short of the 300 price; after 300 more the buy goes through and leaves
        // 80 + 300 - 300 = 80.
        Assert.Equal("钻石不足", Toast());
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.Diamond, 300);
        Sandbox.Click("Sprite_BuyAndUse");
        Sandbox.Tick(4);
        Assert.Contains(20103, Singleton<UserModel>.Instance.Skins);
        Assert.Equal(80, GameServer.Instance.CurrentPlayer.Get((int)AccountType.Diamond));

        // A gift skin not owned sends to the gift shop.
        Singleton<ElementModel>.Instance.GetElementInfoById(11).useSkin = 20104;
        Tap(11);
        Choose("皮肤");
        Assert.Equal("去获取", item.Find("Label_Hint").GetComponent<UILabel>().text);
        Sandbox.Click("Sprite_BuyAndUse");
        Assert.True(ShopGiftsView.Instance.IsOpen);
    }

    [Fact]
    public void SkinOfAGuardAboveTheMapLevelIsLockedAndOwnedByKindForTheDefault()
    {
        ElementDataInfo guard = Singleton<ElementModel>.Instance.GetElementInfoById(13);
        // Guard 13 is made to wear a 203 skin.
        guard.useSkin = 20301;
        Tap(13);
        Choose("皮肤");
        Transform item = CultivateSkinView.Instance.Trans.Find("BigTable/000");
        // No skin of 203 is owned, so even its default skin is not, and 203 opens at level 5.
        Assert.Equal("去解锁守卫", item.Find("Label_Hint").GetComponent<UILabel>().text);
        Assert.True(item.Find("Label_TwoLine").gameObject.activeSelf);

        // Raising the map level to 5 and owning 20301 unlocks it; RefreshContent reads the guard
        // again without a new tap.
        Singleton<UserModel>.Instance.MapLevel = 5;
        Singleton<UserModel>.Instance.Skins.Add(20301);
        CultivateSkinView.Instance.RefreshContent(guard);
        Assert.Equal("启用皮肤", item.Find("Label_Hint").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ChangeListsOtherGuardsAndGoesToEditingWithTheChosenOneInPlace()
    {
        Tap(12);
        Choose("更换");
        Transform table = CultivateChangeView.Instance.Trans.Find("BigTable");
        // The first item is another guard, the second still locked and showing its unlock
        // condition.
        Assert.Equal("冰霜岗哨", table.Find("000/Label_Name").GetComponent<UILabel>().text);
        Assert.Equal("5阶竞技场解锁", table.Find("001/ContitionLabel").GetComponent<UILabel>().text);

        Change(0);
        // The chosen guard is put in as element 12 with type 202 among the rest units of edit
        // mode.
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);
        Assert.Contains(DataManager.instant.currentRestUnitsData.Values, u => u.onlyId == 12 && u.type == 202);
    }

    [Fact]
    public void ChangeRefusesALockedGuardAGuardWithoutVisionAndOneUnderConstruction()
    {
        Tap(12);
        Choose("更换");
        // Item 1 is the locked guard, so a toast shows and home mode stays.
        Change(1);
        Assert.Equal("需要5阶竞技场解锁", Toast());
        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);

        ShowChange(11);
        Change(0);
        Assert.Equal("只有幻像精灵才能进行守卫更换", Toast());

        ElementDataInfo building = Singleton<ElementModel>.Instance.GetElementInfoById(12);
        building.Level = 0;
        Tap(12);
        Choose("更换");
        // For a guard under construction the toast already comes when the change entry is chosen.
        Assert.Equal("建造中的守卫无法更换", Toast());
        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
    }

    // Shows the change view for another element, as the menu would.
    static void ShowChange(long onlyId)
    {
        ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoById(onlyId);
        UnitsData unit = new UnitsData();
        // Position (0,0) and facing 0, with the element's table type, level, onlyId, skin and
        // vision flag.
        unit.Init(0, 0, 0, info.Table.ID, info.Level, 0, 0, onlyId, info.useSkin, info.IsVision);
        CultivateChangeView.Instance.RefreshContent(info, unit);
        Sandbox.Tick(2);
    }
}
