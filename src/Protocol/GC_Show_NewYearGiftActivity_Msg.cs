/// <summary>The skin gift: the daily gift and the purchase (1 available, 2 done).</summary>
public class GC_Show_NewYearGiftActivity_Msg
{
    public int dayState;
    public int buyState;
}
