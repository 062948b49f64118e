/// <summary>A lottery drop: the wheel slot (1 to 8) it lands on, what it gives, what it converts to when already owned, and its draw weight.</summary>
public class TActivityLuckDrawDrop
{
    public int ID;
    public int slot;
    public string drop;
    public string conversion;
    public int valuables;
    public int weight;
}
