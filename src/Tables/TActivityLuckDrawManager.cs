/// <summary>
/// Table manager for TActivityLuckDraw rows, loaded from TActivityLuckDraw.json, keyed by ID.
/// </summary>
public class TActivityLuckDrawManager : TableManager<TActivityLuckDraw, TActivityLuckDrawManager>
{
    public override string FileName
    {
        get { return "TActivityLuckDraw.json"; }
    }

    protected override int IdOf(TActivityLuckDraw row)
    {
        return row.ID;
    }
}
