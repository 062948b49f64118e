using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attacking a layout: the opponent's (PVP) or a level's (PVE) units on its map, the cat at the
/// door; a swipe is a decision; the end goes to the server, whose answer opens the result view.
/// </summary>
public class AttackMode : BaseMode
{
    public static AttackMode instant;
    public static AttackType1 attackType;

    public override void Enter()
    {
        instant = this;
        Build(Singleton<PlayerModel>.Instance.MapId);
    }

    protected override List<UnitsData> Layout()
    {
        return WithCat(Singleton<PlayerModel>.Instance.Layout);
    }

    public override void Tick()
    {
        ReadSwipe();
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
