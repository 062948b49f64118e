/*
 * Drives attacks end to end: each test starts from a fresh sandbox logged in as player 100101,
 * gets an attack either from the opponent search or from a layout built by Attack, steers the cat
 * with direction codes and ticks frames, then checks AttackMode, its units and the views. Attack
 * writes map, layout and attack type into PlayerModel and then switches DataManager into normal
 * attack mode, so Unit can only find units after that switch has filled currentUnitsData. The
 * board tests reuse the same map and layout to query Board directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Attacks on the board: the turn loop through AttackMode to the result and the replay, GardO's
// rules, and the board's moves.
[Collection("engine")]
public class BattleTests
{
    /// <summary>
    /// Direction codes in clockwise order; the same ints serve as a unit's facing in UnitsData.Init
    /// and as a move in Sandbox.Steer.
    /// </summary>
    const int Up = 0, Right = 1, Down = 2, Left = 3;

    /// <summary>
    /// xUnit makes a new instance for every test, so each one starts from Sandbox.Fresh and the
    /// same login; the shared "engine" collection keeps these tests from running alongside the
    /// others that use the same singletons.
    /// </summary>
    public BattleTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
    }

    static UnitsData U(int x, int y, int d, int type)
    {
        UnitsData u = new UnitsData();
        // A level-1 unit of the given type at (x,y) facing d, wearing that type's default skin;
        // the remaining Init arguments stay 0 or false.
        u.Init(x, y, d, type, 1, 0, 0, 0, Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(type).ID, false);
        return u;
    }

    // Attacks a layout of map 1 (7×9 squares, walls at (6,8) and (8,8)) with the door at (6,0) and the box at (6,16).
    static AttackMode Attack(params UnitsData[] units)
    {
        PlayerModel player = Singleton<PlayerModel>.Instance;
        player.MapId = 1;
        // The door (402) and the box (401) are appended after the given units, so every layout has
        // both, even when no units are passed.
        player.Layout = new List<UnitsData>(units) { U(6, 0, Up, 402), U(6, 16, Down, 401) };
        AttackMode.attackType = AttackType1.PVE;
        DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
        return AttackMode.instant;
    }

    static T Unit<T>(int x, int y) where T : Units
    {
        // Linear scan by type and square; a miss returns null, so a wrong coordinate surfaces as a
        // NullReferenceException in the test.
        foreach (KeyValuePair<Units, UnitsData> p in DataManager.instant.currentUnitsData)
            if (p.Key is T && p.Value.x == x && p.Value.y == y) return (T)p.Key;
        return null;
    }

    [Fact]
    public void AttackReachesTheBoxAndEndsInTheServersResultThenReplays()
    {
        BattleInterface.NormalSearchOpponet();
        // Two ticks let the search reply land and the attack open before the opponent's name is
        // checked.
        Sandbox.Tick(2);
        AttackMode mode = AttackMode.instant;
        Assert.Equal("A", Singleton<PlayerModel>.Instance.PlayerInfo.name);
        // Gold is read before the run so the reward is checked as a difference: 180 more, which
        // the result view's label also shows once 60 ticks have passed.
        long gold = Singleton<UserModel>.Instance.GrowGold;
        // Traced in steps of 2: three Ups take the cat from (6,0) to (6,6), where the wall at
        // (6,8) bars Up; Left to (4,6), two Ups to (4,10), Right to (6,10), and three Ups end on
        // the box at (6,16).
        Sandbox.Steer(mode, Up, Up, Up, Left, Up, Up, Right, Up, Up, Up);
        Sandbox.Tick(3);
        Assert.Equal(CheckModeState.success, mode.state);
        Assert.True(NewResultView.Instance.IsOpen);
        Assert.Equal(3, Singleton<PlayerModel>.Instance.Stars);
        Assert.Equal(gold + 180, Singleton<UserModel>.Instance.GrowGold);
        Sandbox.Tick(60);
        Assert.Equal("180", NewResultView.Instance.Trans.Find("Label_GetGold").GetComponent<UILabel>().text);

        // The replay mode is entered in the reply callback, so it starts only once the record of
        // the attack just made has arrived.
        Singleton<NetMsgControl>.Instance.RequestOther(Singleton<PlayerModel>.Instance.AtttackRecordID, () => DataManager.instant.TransformMode(TransformModeType.ToReplayMode));
        Sandbox.Tick(2);
        // Waits at most 600 ticks for the end label, so a replay that never ends fails on the text
        // check instead of hanging.
        for (int i = 0; i < 600 && !NewReplayView.Instance.Trans.Find("Label_End").gameObject.activeSelf; i++)
            Sandbox.Tick();
        Assert.Equal("猫偷到了宝箱", NewReplayView.Instance.Trans.Find("Label_End").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AnUpgradeThatEndedWhileItsOwnerWasAwayIsInTheLayoutAttacked()
    {
        bool isNew;
        string text;
        // Enter switches the server's current player: the upgrade is started as 100201 with gold
        // added, then the server goes back to 100101 without anyone finishing it.
        GameServer.Instance.Enter(100201, out isNew, out text);
        GameServer.Instance.CurrentPlayer.Add((int)AccountType.GrowGold, 1000);
        GameServer.Instance.Handle(new CG_UpgradeElement_Msg { onlyId = 11 });
        GameServer.Instance.Enter(100101, out isNew, out text);
        // The game clock runs on while 100101 is current, so the upgrade can only end on its own
        // timer, and the searched layout must still carry it at level 2.
        Frame.Run(241f, 1f);
        BattleInterface.NormalSearchOpponet();
        Sandbox.Tick(2);
        Assert.Equal("A", Singleton<PlayerModel>.Instance.PlayerInfo.name);
        Assert.Equal(2, Singleton<PlayerModel>.Instance.Layout.Find(u => u.onlyId == 11).level);
    }

    [Fact]
    public void GuardLocksCountsDownOneTurnThenFiresAndFreezesItsLine()
    {
        // Two 201 guards face each other along row 4 from the board's left and right edges.
        AttackMode mode = Attack(U(0, 4, Right, 201), U(12, 4, Left, 201));
        GardO left = Unit<GardO>(0, 4), right = Unit<GardO>(12, 4);
        Sandbox.Steer(mode, Up);
        Assert.False(left.isLockEnemy);
        // The second Up puts the cat at (6,4) on their row; the left guard locks and its tag shows
        // a countdown of 1, and the next move, Right to (8,4), keeps the cat on the row, so the
        // beam kills it and the mode waits on failReload.
        Sandbox.Steer(mode, Up);
        Assert.True(left.isLockEnemy);
        Assert.Equal("1", left.IceAttackTag.StateLabel.text);
        Sandbox.Steer(mode, Right);
        Assert.True(mode.cat.dead);
        Assert.Equal(CheckModeState.failReload, mode.state);

    }

    [Fact]
    public void BeamOfTheFiringTurnFreezesTheGuardsOnItsLineForTwoTurns()
    {
        // The guard at (4,4) stands on the line of the one at (0,4), which sees the cat at (2,4).
        AttackMode mode = Attack(U(0, 4, Right, 201), U(4, 4, Up, 201));
        GardO watcher = Unit<GardO>(0, 4), other = Unit<GardO>(4, 4);
        // Two Lefts and two Ups bring the cat to (2,4), on the watcher's row between the two
        // guards.
        Sandbox.Steer(mode, Left, Left, Up, Up);
        Assert.True(watcher.isLockEnemy);
        // The cat leaves row 4 during the countdown, so the beam spares it and reaches the guard
        // at (4,4), whose frozenTime reads 1 with the frozen color one move later and 0 the move
        // after.
        Sandbox.Steer(mode, Up);
        Assert.Equal(0, other.frozenTime);
        Sandbox.Steer(mode, Up);
        Assert.False(mode.cat.dead);
        Assert.Equal(1, other.frozenTime);
        Assert.Equal(GlobalDefine.frozenColor, other.MainModelSkin.material.color);
        Sandbox.Steer(mode, Up);
        Assert.Equal(0, other.frozenTime);
    }

    [Fact]
    public void CatLeavingTheLineInTimeSurvives()
    {
        AttackMode mode = Attack(U(0, 4, Right, 201));
        // The lock made on the second Up finds the cat gone when it fires, so no one dies and the
        // mode is back to waiting for a move.
        Sandbox.Steer(mode, Up, Up, Up, Up);
        Assert.False(mode.cat.dead);
        Assert.Equal(CheckModeState.waitDecision, mode.state);
    }

    [Fact]
    public void BlockerStopsTheLookUnlessLockedAndHiddenCatsAreNotSeen()
    {
        // The 301 unit at (2,4) stands between the guard and the cat at (6,4), so no lock forms.
        AttackMode mode = Attack(U(0, 4, Right, 201), U(2, 4, Up, 301));
        Sandbox.Steer(mode, Up, Up);
        Assert.False(Unit<GardO>(0, 4).isLockEnemy);

        mode = Attack(U(0, 4, Right, 201));
        mode.cat.isInvisible = true;
        Sandbox.Steer(mode, Up, Up);
        Assert.False(Unit<GardO>(0, 4).isLockEnemy);
        mode.cat.isInvisible = false;
        // With afterIsHide set, Left to (4,4) keeps the cat on the guard's row, yet it is still
        // not locked.
        mode.cat.afterIsHide = true;
        Sandbox.Steer(mode, Left);
        Assert.False(Unit<GardO>(0, 4).isLockEnemy);
    }

    [Fact]
    public void HomeShowsTheEntitiesAndADragTiltsTheViewWhichEasesBack()
    {
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        // Entity 11 is the seed's guard, so home mode must have built it.
        Assert.NotNull(HomeMode.instant.GetEntity(11));
        Transform rig = GameObject.Find("CameraRig").transform;
        float rest = rig.eulerAngles.y;
        Input.SetPointer(new Vector3(100, 500, 0), true);
        Sandbox.Tick();
        // A held pointer dragged from x=100 to x=900 in steps of 50, one tick per step.
        for (int x = 150; x <= 900; x += 50)
        {
            Input.SetPointer(new Vector3(x, 500, 0), true);
            Sandbox.Tick();
        }
        float tilted = rig.eulerAngles.y;
        // LerpAngle at t=1 returns tilted unwrapped next to rest, so the difference is the signed
        // shortest turn even across 0/360 degrees.
        Assert.True(Mathf.Abs(Mathf.LerpAngle(rest, tilted, 1) - rest) > 1f);
        Input.SetPointer(new Vector3(900, 500, 0), false);
        // After release and 60 ticks the tilt must be smaller than at the drag's end, though not
        // necessarily gone.
        Sandbox.Tick(60);
        Assert.True(Mathf.Abs(Mathf.LerpAngle(rest, rig.eulerAngles.y, 1) - rest) < Mathf.Abs(Mathf.LerpAngle(rest, tilted, 1) - rest));
    }

    [Fact]
    public void MovesStopAtWallsEdgesAndBlockers()
    {
        Attack(U(4, 2, Up, 301));
        // Up from (6,6) hits the wall at (6,8), while (4,6) is open; (0,0) Left and (12,16) Up
        // leave the board.
        Assert.False(Board.CanMoveFowrd(6, 6, Up, false, 1));
        Assert.True(Board.CanMoveFowrd(4, 6, Up, false, 1));
        Assert.False(Board.CanMoveFowrd(0, 0, Left, false, 1));
        Assert.False(Board.CanMoveFowrd(12, 16, Up, false, 1));
        // The 301 unit at (4,2) blocks Up from (4,0) only when the fourth argument is true.
        Assert.False(Board.CanMoveFowrd(4, 0, Up, true, 1));
        Assert.True(Board.CanMoveFowrd(4, 0, Up, false, 1));
        Assert.False(Board.CanMoveFowrd(6, 4, Up, false, 2));
    }
}
