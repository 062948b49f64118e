/// <summary>An activity of the activity centre, with its order and its open and close times ("yyyy-M-d H:m").</summary>
public class TActivitySummary
{
    public int ID;
    public int sort;
    public string name;
    public string openTime;
    public string closeTime;
}
