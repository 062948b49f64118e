/// <summary>
/// Table manager loading TFailureReminding.json, keying each row by its ID field for lookup.
/// </summary>
public class TFailureRemindingManager : TableManager<TFailureReminding, TFailureRemindingManager>
{
    public override string FileName
    {
        get { return "TFailureReminding.json"; }
    }

    protected override int IdOf(TFailureReminding row)
    {
        return row.ID;
    }
}
