/// <summary>An activity's state: open, red point, end time (ms).</summary>
public class Activity
{
    public int id;
    public int isOpen;
    public int red;
    public long endTime;
}
