/// <summary>The seven-day login: today and its state (2 claimed).</summary>
public class GC_Show_SevenDaysActivity_Msg
{
    public int day;
    public int state;
}
