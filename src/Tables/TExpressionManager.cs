/// <summary>
/// Table manager whose rows come from TExpression.json, each keyed by its id field.
/// </summary>
public class TExpressionManager : TableManager<TExpression, TExpressionManager>
{
    public override string FileName
    {
        get { return "TExpression.json"; }
    }

    protected override int IdOf(TExpression row)
    {
        return row.id;
    }
}
