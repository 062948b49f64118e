/*
 * Enter needs record set first: it builds record's map, turns off control and queues its steps as
 * orders; Layout returns record's units.
 */
using System.Collections.Generic;

/// <summary>Playing a recorded battle: its layout on its map, and its moves one a turn.</summary>
public class ReplayMode : BaseMode
{
    public static bool createBold;
    public static bool catEat;
    public static GC_Replay_Msg record;

    public override void Enter()
    {
        Build(record.mapId);
        canControl = false;
        foreach (int step in record.steps)
            orders.Add(step);
    }

    protected override List<UnitsData> Layout()
    {
        return record.units;
    }

    protected override void OnEnd(bool success)
    {
        base.OnEnd(success);
        NewReplayView.Instance.ShowEnd(success);
    }

    public override void Tick()
    {
        base.Tick();
        // With orders used up while a decision is awaited, the replay ends as a failure; resetting
        // state makes that happen once.
        if (state == CheckModeState.waitDecision && orders.Count == 0)
        {
            state = CheckModeState.none;
            NewReplayView.Instance.ShowEnd(false);
        }
    }
}
