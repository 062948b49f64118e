using System.Collections.Generic;

/// <summary>
/// Playing a layout's saved solution, one move a turn once NewSolutionView's play sets it going
/// (isEnter, targetState waitOrder) and while it is not paused. The view's commands (commad) run
/// between turns. FromTo 1 plays the slot being edited; otherwise record holds the battle.
/// </summary>
public class SolutionMode : BaseMode
{
    public static SolutionMode instant;
    public static GC_Replay_Msg record;

    public bool isEnter;
    public bool isPause;
    public bool pause;
    public SolutionModeState targetState;
    public CommandQueue commad = new CommandQueue();

    public override void Enter()
    {
        instant = this;
        targetState = SolutionModeState.waitDecision;
        if (NewSolutionView.FromTo == 1)
        {
            DefenseLayout slot = Singleton<UserModel>.Instance.GetDefenseInfo(NewEditView.laskClickPos);
            record = new GC_Replay_Msg { mapId = slot.mapId, units = WithCat(slot.units), steps = slot.solution };
        }
        Build(record.mapId);
        canControl = false;
        orders.AddRange(record.steps.ConvertAll(s => (object)s));
    }

    protected override List<UnitsData> Layout()
    {
        return record.units;
    }

    public override void Tick()
    {
        if (state == CheckModeState.waitDecision || state == CheckModeState.success || state == CheckModeState.failReload)
            commad.RunAll();
        if (ModeManager.instant.currentMode != this || isPause || pause || !isEnter || targetState != SolutionModeState.waitOrder)
            return;
        base.Tick();
        UIUtility.Safe_NGUI(ref NewSolutionView.Instance.CatStep, steps.Count);
    }
}
