/// <summary>The holiday seven days: today and its state (2 claimed).</summary>
public class GC_Show_NewYearActivity_Msg
{
    public int day;
    public int state;
}
