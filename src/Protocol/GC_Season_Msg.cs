/// <summary>The cup season and when it ends (ms).</summary>
public class GC_Season_Msg
{
    public int season;
    public long endTime;
}
