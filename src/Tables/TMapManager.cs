/// <summary>
/// Loads map rows from TMap.json, keyed by each row's ID.
/// </summary>
public class TMapManager : TableManager<TMap, TMapManager>
{
    public override string FileName
    {
        get { return "TMap.json"; }
    }

    protected override int IdOf(TMap row)
    {
        return row.ID;
    }
}
