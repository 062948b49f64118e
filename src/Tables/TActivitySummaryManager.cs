/// <summary>
/// Table manager for TActivitySummary rows, loaded from TActivitySummary.json, keyed by ID.
/// </summary>
public class TActivitySummaryManager : TableManager<TActivitySummary, TActivitySummaryManager>
{
    public override string FileName
    {
        get { return "TActivitySummary.json"; }
    }

    protected override int IdOf(TActivitySummary row)
    {
        return row.ID;
    }
}
