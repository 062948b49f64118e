/// <summary>
/// Loads PVE rows from TPve.json, keyed by each row's ID.
/// </summary>
public class TPveManager : TableManager<TPve, TPveManager>
{
    public override string FileName
    {
        get { return "TPve.json"; }
    }

    protected override int IdOf(TPve row)
    {
        return row.ID;
    }
}
