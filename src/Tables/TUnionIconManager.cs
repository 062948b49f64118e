/// <summary>
/// Loads TUnionIcon rows from TUnionIcon.json, keyed by each row's ID field for lookup.
/// </summary>
public class TUnionIconManager : TableManager<TUnionIcon, TUnionIconManager>
{
    public override string FileName
    {
        get { return "TUnionIcon.json"; }
    }

    protected override int IdOf(TUnionIcon row)
    {
        return row.ID;
    }
}
