using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attacking a layout: the opponent's (PVP) or a level's (PVE) units on its map, the cat at the
/// door; a swipe is a decision; the end goes to the server, whose answer opens the result view.
/// </summary>
public class AttackMode : BaseMode
{
    public const float SwipeLength = 50f;

    public static AttackMode instant;
    public static AttackType1 attackType;
    private Vector3 downAt;

    public override void Enter()
    {
        instant = this;
        Board.SetMap(Singleton<PlayerModel>.Instance.MapId);
        CreatAllEntity();
        ResetParam();
        ShowDangerPoints();
    }

    protected override List<UnitsData> Layout()
    {
        List<UnitsData> units = new List<UnitsData>(Singleton<PlayerModel>.Instance.Layout);
        UnitsData door = units.Find(u => u.type == (int)BattleUnit.Door);
        UnitsData c = new UnitsData();
        c.Init(door.x, door.y, door.direction, (int)BattleUnit.Cat, 1, 0, 0, 0, CatSkin(), false);
        units.Add(c);
        return units;
    }

    private static int CatSkin()
    {
        return Singleton<TSelfSkinMgr>.Instance.getDefaultSkin((int)BattleUnit.Cat).ID;
    }

    /// <summary>A swipe on the screen (pressed, moved, released) is a move that way.</summary>
    public override void Tick()
    {
        if (Input.GetMouseButtonDown(0))
            downAt = Input.mousePosition;
        if (Input.GetMouseButtonUp(0) && canControl)
        {
            Vector3 d = Input.mousePosition - downAt;
            if (Mathf.Abs(d.x) >= SwipeLength || Mathf.Abs(d.y) >= SwipeLength)
                orders.Add((int)(Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x > 0 ? WorldDiretion.right : WorldDiretion.left) : (d.y > 0 ? WorldDiretion.up : WorldDiretion.down)));
        }
        base.Tick();
        if (NewAttackingView.Instance.IsOpen)
            NewAttackingView.Instance.RefreshLabel();
    }

    /// <summary>Leaving gives up the battle.</summary>
    public void Leave()
    {
        if (canControl)
            OnEnd(false);
    }

    protected override void OnEnd(bool success)
    {
        base.OnEnd(success);
        Singleton<NetMsgControl>.Instance.RequestAttackEnd(success, steps, () =>
        {
            Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewAttackingView);
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewResultView, p => NewResultView.Instance.Show());
        });
    }
}
