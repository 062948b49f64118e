/// <summary>
/// Table manager for TEvaluationSharing rows, loaded from TEvaluationSharing.json, keyed by ID.
/// </summary>
public class TEvaluationSharingManager : TableManager<TEvaluationSharing, TEvaluationSharingManager>
{
    public override string FileName
    {
        get { return "TEvaluationSharing.json"; }
    }

    protected override int IdOf(TEvaluationSharing row)
    {
        return row.ID;
    }
}
