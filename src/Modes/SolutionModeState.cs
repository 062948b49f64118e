/// <summary>
/// Solution mode's two waits: for an order, or a decision.
/// </summary>
public enum SolutionModeState
{
    waitOrder,
    waitDecision,
}
