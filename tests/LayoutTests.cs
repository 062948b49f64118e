/*
 * Drives the layout editor end to end and reads both sides: the client's DataManager and
 * UserModel, and the server's CurrentPlayer. Comparing the two tells a layout that was only edited
 * from one that was saved. Edit switches DataManager into edit mode and returns NewEditView. Drag
 * moves the pointer between board squares to place, move, turn or remove guards. Sandbox.Click
 * presses buttons by name, and Sandbox.Steer moves the cat through the check that must pass before
 * a save is kept. A guard is taken from the rest pool by dragging from square (0,-2), and dragging
 * a guard to a square with y of -2 puts it back there.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Layout editing through NewEditView and EditMode, the check that saves a layout, solutions, the
// map change, the forced layout, and the server's rules for a layout. The seed's player has slot 1
// (guard 11 at (0,8), a 10-move solution), slot 2 (guard 13, no solution), and map level 2 (two
// guards at most).
[Collection("engine")]
public class LayoutTests
{
    /// <summary>
    /// Direction codes for Sandbox.Steer and UnitsData.Init. Solution steers the cat through slot
    /// 1's layout in ten moves, and several facts reuse it to pass a check.
    /// </summary>
    const int Up = 0, Right = 1, Left = 3;
    static readonly int[] Solution = { Up, Up, Up, Left, Up, Up, Right, Up, Up, Up };

    /// <summary>
    /// Each fact starts from fresh state logged in as 100101, in home mode until Edit or
    /// TransformMode is called.
    /// </summary>
    public LayoutTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
    }

    /// <summary>
    /// The two ticks let the mode change finish and NewEditView open before its Instance is
    /// returned.
    /// </summary>
    static NewEditView Edit()
    {
        DataManager.instant.TransformMode(TransformModeType.ToEditMode);
        Sandbox.Tick(2);
        return NewEditView.Instance;
    }

    /// <summary>
    /// Maps a board square to screen pixels, 50 per square from (200,150): square (10,14) is at
    /// (700,850), and (0,-2) is at (200,50).
    /// </summary>
    static Vector3 Square(int x, int y)
    {
        return new Vector3(200 + 50 * x, 150 + 50 * y, 0);
    }

    /// <summary>
    /// Presses at the first square, ticks, then releases at the second and ticks. Releasing on the
    /// square that was pressed leaves the guard where it is and turns it.
    /// </summary>
    static void Drag(int fx, int fy, int tx, int ty)
    {
        Input.SetPointer(Square(fx, fy), true);
        Sandbox.Tick();
        Input.SetPointer(Square(tx, ty), false);
        Sandbox.Tick();
    }

    static string Label(APanelBase panel, string name)
    {
        return panel.Trans.Find(name).GetComponent<UILabel>().text;
    }

    static bool Shown(APanelBase panel, string name)
    {
        return panel.Trans.Find(name).gameObject.activeSelf;
    }

    /// <summary>
    /// Returns the unit on the board with the given onlyId, or null when no placed unit has it.
    /// Units in the rest pool are not searched.
    /// </summary>
    static UnitsData Placed(long onlyId)
    {
        foreach (UnitsData u in DataManager.instant.currentUnitsData.Values)
            if (u.onlyId == onlyId) return u;
        return null;
    }

    [Fact]
    public void EditedLayoutIsCheckedBySteeringTheCatThenSavedWithItsSolution()
    {
        NewEditView view = Edit();
        Assert.Equal("已上阵守卫数:1/2", Label(view, "LimitLabel"));
        // Placing guard 12 from the rest pool at (10,14) fills the second of the two places
        // allowed at map level 2, and it marks the layout as changed.
        Drag(0, -2, 10, 14);
        Assert.Equal(10, Placed(12).x);
        Assert.Equal("已上阵守卫数:2/2", Label(view, "LimitLabel"));
        Assert.True(CheckMode.IsChange);

        // SaveBtn does not store anything by itself; it enters CheckMode. Only a steered run that
        // reaches the end, back in HomeMode, stores the layout with those moves as its solution,
        // on the server and in UserModel.
        Sandbox.Click("SaveBtn");
        Assert.IsType<CheckMode>(ModeManager.instant.currentMode);
        Sandbox.Steer(ModeManager.instant.currentMode, Solution);
        Sandbox.Tick(3);

        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
        DefenseLayout saved = GameServer.Instance.CurrentPlayer.layouts.Find(l => l.pos == 1);
        Assert.Equal(Solution, saved.solution);
        Assert.Contains(saved.units, u => u.onlyId == 12 && u.x == 10 && u.y == 14);
        Assert.Equal(10, Singleton<UserModel>.Instance.GetDefenseInfo(1).solution.Count);
    }

    [Fact]
    public void SaveGoesToTheSlotShownOnTheMapBars()
    {
        Edit();
        // MapBar1 shows slot 2, so the save goes to pos 2 with guard 13, and NewEditView.CheckBack
        // records 2 for the return from the check.
        Sandbox.Click("MapBar1");
        Drag(0, -2, 10, 14);
        Sandbox.Click("SaveBtn");
        Assert.Equal(2, Singleton<MapModel>.Instance.Saved.pos);
        Assert.Contains(Singleton<MapModel>.Instance.Saved.units, u => u.onlyId == 13);
        Assert.Equal(2, NewEditView.CheckBack);
    }

    [Fact]
    public void FailedCheckOffersToTryAgainOrGoBackToEditing()
    {
        // Guard 11 moves to (0,4) and turns from left to right, onto the cat's way.
        Edit();
        Drag(0, 8, 0, 4);
        Drag(0, 4, 0, 4);
        Drag(0, 4, 0, 4);
        // Saving starts a check of the edited layout; three moves reach the guard's line of sight
        // and fail, leaving the mode in failReload.
        Sandbox.Click("SaveBtn");
        BaseMode check = ModeManager.instant.currentMode;
        Sandbox.Steer(check, Up, Up, Right);
        Assert.Equal(CheckModeState.failReload, check.state);
        // Button_Ok replaces the failed CheckMode with a new one that starts the check again;
        // Button_Cancel leaves the check for EditMode.
        Sandbox.Click("Button_Ok");
        Assert.NotSame(check, ModeManager.instant.currentMode);
        Assert.IsType<CheckMode>(ModeManager.instant.currentMode);
        Sandbox.Steer(ModeManager.instant.currentMode, Up, Up, Right);
        Sandbox.Click("Button_Cancel");
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);
        // The server still has guard 11 at y 8, so a failed check saves nothing.
        Assert.Equal(8, GameServer.Instance.CurrentPlayer.layouts.Find(l => l.pos == 1).units.Find(u => u.onlyId == 11).y);
        // The editor has the layout that was checked.
        Assert.Equal(4, Placed(11).y);
    }

    [Fact]
    public void DragsRestTurnAndRefuseTakenSquaresAndPlacementsPastTheLimit()
    {
        NewEditView view = Edit();
        // Dropping on (6,0) is refused, so guard 12 is still not on the board.
        Drag(0, -2, 6, 0);
        Assert.Null(Placed(12));
        // A release on the same square only turns guard 11, here to direction 0.
        Drag(0, 8, 0, 8);
        Assert.Equal(0, Placed(11).direction);
        Drag(0, 8, 4, -2);
        Assert.Null(Placed(11));
        Assert.Equal("已上阵守卫数:0/2", Label(view, "LimitLabel"));
        // Two guards fill the limit of 2, so the drag to (8,2) is refused and one guard remains in
        // the rest pool.
        Drag(0, -2, 2, 2);
        Drag(0, -2, 4, 2);
        Assert.True(view.Limit);
        Drag(0, -2, 8, 2);
        Assert.Single(DataManager.instant.currentRestUnitsData);

        // With no guard limit for the map level, the limit is 0 and reached at once.
        Singleton<UserModel>.Instance.MapLevel = 9;
        // The limit is only recomputed when RefreshStepDamage runs after MapLevel changes.
        view.RefreshStepDamage();
        Assert.True(view.Limit);
        Assert.Equal("已上阵守卫数:2/0", Label(view, "LimitLabel"));
    }

    [Fact]
    public void StepDamageIsATenthOfThePlacedGuardsDamagePerStepWithTheirSkins()
    {
        NewEditView view = Edit();
        // Guard 201 at level 2 deals 30 a step; its skin 20101 adds nothing.
        Assert.Equal("3", Label(view, "Label_DamagePerStep"));
        // Adding guard 12 raises the value to 5: the placed guards' damage is now 50 a step, and a
        // tenth of it is shown.
        Drag(0, -2, 10, 14);
        Assert.Equal("5", Label(view, "Label_DamagePerStep"));
    }

    [Fact]
    public void MapBarsSwitchSlotsShowingStepsAndTheSolutionButtonOnlyWithASolution()
    {
        NewEditView view = Edit();
        // Slot 1 has a 10-move solution, so the watch button and the step count are shown, and
        // guard 11 is on the board.
        Assert.True(view.watchResultBtn.activeSelf);
        Assert.Equal("10", view.catStep.text);
        Assert.NotNull(Placed(11));

        // Switching to slot 2 sets laskClickPos to 2 and loads slot 2's units. Slot 2 has no
        // solution, so its watch button and step count are hidden.
        Sandbox.Click("MapBar1");
        Assert.Equal(2, NewEditView.laskClickPos);
        Assert.False(view.watchResultBtn.activeSelf);
        Assert.False(view.catStep.gameObject.activeSelf);
        Assert.NotNull(Placed(13));
        Assert.Null(Placed(11));

        Sandbox.Click("MapBar0");
        Assert.True(view.watchResultBtn.activeSelf);
        Drag(0, 8, 2, 8);
        // A changed layout has no solution to show.
        Assert.False(view.watchResultBtn.activeSelf);
        Assert.False(view.catStep.gameObject.activeSelf);
        // Clicking MapBar0 again reloads the saved slot and drops the unsaved change, so the
        // solution button returns.
        Sandbox.Click("MapBar0");
        Assert.True(view.watchResultBtn.activeSelf);
    }

    [Fact]
    public void ForcedLayoutHidesTheWayOutAndTheSolutionOfASolvedSlot()
    {
        // The client flag alone puts the editor in its forced form, with no way back, no map
        // change, no slot bars, no solution and no activate button.
        Singleton<UserModel>.Instance.NeedForceLayout = true;
        NewEditView view = Edit();
        Assert.Equal("强制布局模式", Label(view, "TitleLabel"));
        Assert.False(Shown(view, "ReturnBtn"));
        Assert.False(Shown(view, "ChangeMapBtn"));
        Assert.False(Shown(view, "Maps"));
        Assert.False(view.watchResultBtn.activeSelf);
        Assert.False(view.ActivateMapBtn.activeSelf);

        // Back from the check of a changed layout, the other slots stay out of reach.
        Drag(0, 8, 2, 8);
        // The changed layout goes to a check, and Button_Leave returns to EditMode without passing
        // it.
        Sandbox.Click("SaveBtn");
        Sandbox.Click("Button_Leave");
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);
        Assert.False(Shown(view, "ChangeMapBtn"));
        Assert.False(Shown(view, "Maps"));
    }

    [Fact]
    public void ForcedAccountSeesTheNoticeThenGetsItsRewardAfterTheCheck()
    {
        // The flag is set on the server, and reloading the role carries it to the client, so
        // entering home mode opens the notice.
        GameServer.Instance.CurrentPlayer.needForceLayout = true;
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, null, true);
        Sandbox.Tick(2);
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        Sandbox.Tick(2);
        Assert.True(NewForceLayoutNotifityView.Instance.IsOpen);
        Assert.Equal("完成布局可获得100钻石", Label(NewForceLayoutNotifityView.Instance, "Label_hint"));
        long diamonds = Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond);

        // Button_Ok on the notice leads into editing. Saving slot 1 unchanged and steering
        // Solution passes the check, which pays the 100 diamonds and clears the client flag.
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Sandbox.Click("SaveBtn");
        Sandbox.Steer(ModeManager.instant.currentMode, Solution);
        Assert.True(NewForceRewardView.Instance.IsOpen);
        Assert.Equal("100", Label(NewForceRewardView.Instance, "Dimand"));
        Assert.Equal(diamonds + 100, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond));
        Assert.False(Singleton<UserModel>.Instance.NeedForceLayout);

        // Button_sure closes the reward and returns to HomeMode with the notice closed.
        Sandbox.Click("Button_sure");
        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
        Assert.False(NewForceLayoutNotifityView.Instance.IsOpen);
    }

    [Fact]
    public void ActivatingASlotMakesItTheEnabledLayout()
    {
        // The editor opened again acts on the slot it shows, not on the bar clicked before.
        Edit();
        // The slot chosen by MapBar1 before ReturnBtn is not kept: the reopened editor shows slot
        // 1, so the activate button enables slot 1.
        Sandbox.Click("MapBar1");
        Sandbox.Click("ReturnBtn");
        Sandbox.Tick(2);
        Edit();
        Sandbox.Click("ActivateMapBtn");
        Sandbox.Tick(2);
        Assert.Equal(1, GameServer.Instance.CurrentPlayer.enableLayout);

        Edit();
        // Picking slot 2 and activating it sets the enabled layout on both client and server, and
        // leaves the editor for HomeMode.
        Sandbox.Click("MapBar1");
        Sandbox.Click("ActivateMapBtn");
        Sandbox.Tick(2);
        Assert.Equal(2, Singleton<UserModel>.Instance.CurEnableLayout);
        Assert.Equal(2, GameServer.Instance.CurrentPlayer.enableLayout);
        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
    }

    [Fact]
    public void RandomLayoutAsksFirstThenReplacesTheSlotWithinTheLimit()
    {
        Edit();
        Sandbox.Click("MapBar1");
        // RandomBuildBtn opens a confirmation and takes board control away until it is answered.
        // Cancel gives control back and leaves slot 2 with its single guard.
        Sandbox.Click("RandomBuildBtn");
        Assert.False(EditMode.instant.canControl);
        Sandbox.Click("Button_Cancel");
        Assert.True(EditMode.instant.canControl);
        Assert.Single(GameServer.Instance.CurrentPlayer.layouts.Find(l => l.pos == 2).units.FindAll(u => u.onlyId != 0));

        // Confirming replaces slot 2 with a random layout that has exactly two units of type 201
        // to 299, no solution, and slot 2 enabled.
        Sandbox.Click("RandomBuildBtn");
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        DefenseLayout slot = Singleton<UserModel>.Instance.GetDefenseInfo(2);
        Assert.Equal(2, slot.units.FindAll(u => u.type > 200 && u.type < 300).Count);
        Assert.Empty(slot.solution);
        Assert.Equal(2, Singleton<UserModel>.Instance.CurEnableLayout);
    }

    [Fact]
    public void MapChangeAsksForDiamondsOpensTheNewMapAndPaysOnlyWhenSaved()
    {
        Edit();
        // The map change first asks for 50 diamonds. Confirming opens MapEditMode on map 2 with
        // three units in the rest pool, and nothing is charged yet.
        Sandbox.Click("ChangeMapBtn");
        Assert.Equal("50", Label(NewTipView.Instance, "Cost/Label_Cost"));
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Assert.IsType<MapEditMode>(ModeManager.instant.currentMode);
        Assert.Equal(2, NetMsgControl.newMapid);
        Assert.Equal("更换地图布局模式", Label(NewMapEdittView.Instance, "TitleLabel"));
        Assert.Equal(3, DataManager.instant.currentRestUnitsData.Count);
        long diamonds = GameServer.Instance.CurrentPlayer.Get((int)AccountType.Diamond);

        // The diamonds are taken only when the new map's layout is saved. After that the player is
        // on map 2 with slot 1 enabled and slot 2 emptied.
        Sandbox.Click("RandomBuildBtn");
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(4);
        Assert.Equal(2, Singleton<UserModel>.Instance.MapId);
        Assert.Equal(diamonds - 50, GameServer.Instance.CurrentPlayer.Get((int)AccountType.Diamond));
        Assert.Equal(1, Singleton<UserModel>.Instance.CurEnableLayout);
        Assert.Empty(Singleton<UserModel>.Instance.GetDefenseInfo(2).units);
    }

    [Fact]
    public void RefusedMapChangeGivesTheBoardBackToEditing()
    {
        // Adding the negative of the current count leaves the player with no diamonds, so the
        // change is refused; the board must still accept drags afterwards.
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.Diamond, -GameServer.Instance.CurrentPlayer.Get((int)AccountType.Diamond));
        Edit();
        Sandbox.Click("ChangeMapBtn");
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);
        Drag(0, 8, 2, 8);
        Assert.Equal(2, Placed(11).x);
    }

    [Fact]
    public void HomeOffersTheMapAdvanceOnceTheCupsReachTheNextLevelAndItMovesThePlayerOn()
    {
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        Sandbox.Tick(2);
        Assert.False(Shown(NewHomeView.Instance, "Button_LevelUp"));
        // Reloading the role carries the server's 300 cups to the client, which then shows
        // Button_LevelUp; pressing it opens map 2 in MapEditMode.
        GameServer.Instance.CurrentPlayer.cup = 300;
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, null, true);
        Sandbox.Tick(2);
        Sandbox.Click("Button_LevelUp");
        Assert.IsType<MapEditMode>(ModeManager.instant.currentMode);
        Assert.Equal("晋级布局模式", Label(NewMapEdittView.Instance, "TitleLabel"));
        Assert.Equal(2, Singleton<MapModel>.Instance.mapId);

        // On map 2 the cat goes straight up from the door at (8,0) to the box at (8,18).
        Drag(0, -2, 0, 2);
        Sandbox.Click("SaveBtn");
        Sandbox.Steer(ModeManager.instant.currentMode, Up, Up, Up, Up, Up, Up, Up, Up, Up);
        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
        // A passed check of the level-up layout moves the server player to map 2 at level 3, and
        // the client's MapId follows.
        Assert.Equal((2, 3), (GameServer.Instance.CurrentPlayer.mapId, GameServer.Instance.CurrentPlayer.mapLevel));
        Assert.Equal(2, Singleton<UserModel>.Instance.MapId);
    }

    [Fact]
    public void MapEditViewOffersTheRecommendedLayoutBelowConstant56()
    {
        UserModel user = Singleton<UserModel>.Instance;
        // The LevelUp sub-mode judges by the level the cups reach: 999 is below level 5, so the
        // button shows, and 1000 reaches level 5 and hides it. The Map sub-mode judges by MapLevel
        // itself, 4 against 5.
        NewMapEdittView.subMode = NewMapEditMode.LevelUp;
        Singleton<MapModel>.Instance.InitNewMap(1);
        // Setting 20 asks 0, 100, 300, 600 and 1000 cups for levels 1 to 5; constant 56 is 5.
        user.Cup = 999;
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
        Assert.True(Shown(NewMapEdittView.Instance, "RandomBuildBtn"));
        Assert.Equal("晋级布局模式", Label(NewMapEdittView.Instance, "TitleLabel"));
        user.Cup = 1000;
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
        Assert.False(Shown(NewMapEdittView.Instance, "RandomBuildBtn"));

        NewMapEdittView.subMode = NewMapEditMode.Map;
        user.MapLevel = 4;
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
        Assert.True(Shown(NewMapEdittView.Instance, "RandomBuildBtn"));
        user.MapLevel = 5;
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
        Assert.False(Shown(NewMapEdittView.Instance, "RandomBuildBtn"));
    }

    [Fact]
    public void LevelUpLayoutIsCheckedThenAdvancesTheMapOnlyWithTheCupsOfTheNextLevel()
    {
        NewMapEdittView.subMode = NewMapEditMode.LevelUp;
        Singleton<MapModel>.Instance.InitNewMap(1);
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
        // Placing guard 12 then saving makes the check a LevelUp one.
        Drag(0, -2, 10, 14);
        Sandbox.Click("SaveBtn");
        Assert.Equal(EditType.LevelUp, Singleton<MapModel>.Instance.EditType);
        // Level 3 asks 300 cups; the player has 40.
        Sandbox.Steer(ModeManager.instant.currentMode, Solution);
        // The check passes, but with too few cups the view stays in MapEditMode with the edit
        // kept, and the server level stays 2.
        Assert.IsType<MapEditMode>(ModeManager.instant.currentMode);
        Assert.Equal(10, Placed(11).x);
        Assert.Equal(2, GameServer.Instance.CurrentPlayer.mapLevel);

        // With 300 cups the same layout checked again advances to level 3 and is saved into the
        // enabled slot 1.
        GameServer.Instance.CurrentPlayer.cup = 300;
        DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        Sandbox.Steer(ModeManager.instant.currentMode, Solution);
        Assert.Equal(3, Singleton<UserModel>.Instance.MapLevel);
        Assert.Equal(1, Singleton<UserModel>.Instance.CurEnableLayout);
        Assert.Contains(Singleton<UserModel>.Instance.GetDefenseInfo(1).units, u => u.onlyId == 11 && u.x == 10);
    }

    [Fact]
    public void WatchingASolutionPlaysItToTheBoxAndReturnGoesBackToEditing()
    {
        Edit();
        Sandbox.Click("WatchResultBtn");
        SolutionMode mode = SolutionMode.instant;
        // The loop waits at most 3000 ticks, so a replay that never ends fails the assert instead
        // of hanging.
        Sandbox.Tick(30);
        Assert.Empty(mode.steps);
        Sandbox.Click("PlayBtn");
        for (int i = 0; i < 3000 && mode.state != CheckModeState.success; i++)
            Sandbox.Tick();
        Assert.Equal(CheckModeState.success, mode.state);
        Assert.Equal("10", NewSolutionView.Instance.CatStep.text);
        Sandbox.Click("ReturnBtn");
        Sandbox.Tick(2);
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);
        Assert.True(NewEditView.Instance.IsOpen);
    }

    [Fact]
    public void ReturnFromTheSolutionOfASlotShowsThatSlotsStepCount()
    {
        // Only the client's copy of slot 2 gets an 8-move solution, which is enough for the watch
        // button and the step count shown after returning.
        Singleton<UserModel>.Instance.GetDefenseInfo(2).solution.AddRange(new[] { Up, Up, Up, Up, Up, Up, Up, Up });
        NewEditView view = Edit();
        Sandbox.Click("MapBar1");
        Sandbox.Click("WatchResultBtn");
        Sandbox.Click("ReturnBtn");
        Sandbox.Tick(2);
        Assert.Equal("8", view.catStep.text);
    }

    [Fact]
    public void SolutionSpeedCyclesOneTwoFourAndPauseResumesAtOne()
    {
        Edit();
        Sandbox.Click("WatchResultBtn");
        NewSolutionView view = NewSolutionView.Instance;
        // Each PlayBtn click moves to the next speed in the cycle. The label's first character is
        // the factor applied to Time.timeScale, so "2倍速" means a time scale of 2.
        foreach (string speed in new[] { "1倍速", "2倍速", "4倍速", "1倍速" })
        {
            Sandbox.Click("PlayBtn");
            Assert.Equal(speed, Label(view, "PlaySpeed"));
            Assert.Equal(float.Parse(speed.Substring(0, 1)), Time.timeScale);
        }
        // One step forward pauses the replay. While paused, its step count stays the same over 120
        // ticks, and PlayBtn resumes at speed 1.
        Sandbox.Click("NextStepBtn");
        Sandbox.Tick(60);
        Assert.True(SolutionMode.instant.pause);
        Assert.Equal("继续", Label(view, "PlaySpeed"));
        int steps = SolutionMode.instant.steps.Count;
        Sandbox.Tick(120);
        Assert.Equal(steps, SolutionMode.instant.steps.Count);
        Sandbox.Click("PlayBtn");
        Assert.False(SolutionMode.instant.pause);
        Assert.Equal("1倍速", Label(view, "PlaySpeed"));
    }

    // Sends a layout to save; gives the toast of its refusal, or null when it is kept.
    static string Save(DefenseLayout l)
    {
        string refusal = null;
        // The callback passed after null runs on refusal and records the toast; a kept layout
        // leaves refusal null.
        Singleton<NetMsgControl>.Instance.RequestSaveMap(l, null, () => refusal = Singleton<UIMgr>.Instance.UIRoot.transform.Find("Toast").GetComponent<UILabel>().text, true);
        Sandbox.Tick(2);
        return refusal;
    }

    [Fact]
    public void ServerRefusesLayoutsPastTheLimitWithoutDoorOrChangingAGuardThatIsNoVision()
    {
        // Each copy breaks one rule in turn: three guards are past the limit, dropping the units
        // of type 402 is refused, and changing guard 11's type is refused. Only a new guard 12 of
        // type 202 is accepted, and that sets element 12's code on the server.
        DefenseLayout slot = Singleton<UserModel>.Instance.GetDefenseInfo(1);
        DefenseLayout three = Copy(slot, u => true);
        three.units.Add(Guard(13, 202, 4, 4));
        three.units.Add(Guard(12, 201, 8, 4));
        Assert.Equal("上阵守卫已达上限", Save(three));
        Assert.Equal("布局缺少门或宝箱", Save(Copy(slot, u => u.type != 402)));
        DefenseLayout changed = Copy(slot, u => true);
        changed.units.Find(u => u.onlyId == 11).type = 202;
        Assert.Equal("只有幻像精灵才能进行守卫更换", Save(changed));
        DefenseLayout vision = Copy(slot, u => true);
        vision.units.Add(Guard(12, 202, 4, 4));
        Assert.Null(Save(vision));
        Assert.Equal(202, GameServer.Instance.CurrentPlayer.elements.Find(e => e.onlyId == 12).code);
    }

    /// <summary>
    /// Clones each kept unit and copies the solution list, so changing the copy leaves the slot in
    /// UserModel untouched.
    /// </summary>
    static DefenseLayout Copy(DefenseLayout l, System.Predicate<UnitsData> keep)
    {
        return new DefenseLayout { pos = l.pos, mapId = l.mapId, units = l.units.FindAll(keep).ConvertAll(u => u.Clone()), solution = new List<int>(l.solution) };
    }

    /// <summary>
    /// Builds a level-1 guard facing Up with the default skin of its type.
    /// </summary>
    static UnitsData Guard(long onlyId, int type, int x, int y)
    {
        UnitsData u = new UnitsData();
        u.Init(x, y, Up, type, 1, 0, 0, onlyId, Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(type).ID, false);
        return u;
    }
}
