/// <summary>The share event: 0 not shared yet, 1 shared; activeID picks its picture and reward; value is the rating drawn on it.</summary>
public class GC_Share_Msg
{
    public int state;
    public int activeID;
    public int value;
}
