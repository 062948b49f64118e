/// <summary>
/// One activity button's data: an index, a state flag and a summary.
/// </summary>
public class TActivityBtnState
{
    public int index;

    public bool state;

    public TActivitySummary summary;
}
