/// <summary>
/// Loads TMiaoElf rows from TMiaoElf.json, keyed by each row's ID.
/// </summary>
public class TMiaoElfManager : TableManager<TMiaoElf, TMiaoElfManager>
{
    public override string FileName
    {
        get { return "TMiaoElf.json"; }
    }

    protected override int IdOf(TMiaoElf row)
    {
        return row.ID;
    }
}
