/// <summary>
/// Table manager for TCommonConstantHoriz rows, loaded from TCommonConstantHoriz.json and keyed by
/// each row's ID.
/// </summary>
public class TCommonConstantHorizManager : TableManager<TCommonConstantHoriz, TCommonConstantHorizManager>
{
    public override string FileName
    {
        get { return "TCommonConstantHoriz.json"; }
    }

    protected override int IdOf(TCommonConstantHoriz row)
    {
        return row.ID;
    }
}
