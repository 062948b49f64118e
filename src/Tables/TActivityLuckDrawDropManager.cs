/// <summary>
/// Table manager for TActivityLuckDrawDrop rows, loaded from TActivityLuckDrawDrop.json and keyed
/// by each row's ID.
/// </summary>
public class TActivityLuckDrawDropManager : TableManager<TActivityLuckDrawDrop, TActivityLuckDrawDropManager>
{
    public override string FileName
    {
        get { return "TActivityLuckDrawDrop.json"; }
    }

    protected override int IdOf(TActivityLuckDrawDrop row)
    {
        return row.ID;
    }
}
