/// <summary>
/// TElement rows from TElement.json, keyed by ID; ElementModel looks elements up here by code.
/// </summary>
public class TElementManager : TableManager<TElement, TElementManager>
{
    public override string FileName
    {
        get { return "TElement.json"; }
    }

    protected override int IdOf(TElement row)
    {
        return row.ID;
    }
}
