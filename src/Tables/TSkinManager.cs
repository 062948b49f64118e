/// <summary>
/// Loads skin rows from TSkin.json, keyed by each row's ID.
/// </summary>
public class TSkinManager : TableManager<TSkin, TSkinManager>
{
    public override string FileName
    {
        get { return "TSkin.json"; }
    }

    protected override int IdOf(TSkin row)
    {
        return row.ID;
    }
}
