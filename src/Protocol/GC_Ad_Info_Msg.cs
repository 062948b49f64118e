/// <summary>Ad counters; adAward 1 means the first top-up ad reward is claimable.</summary>
public class GC_Ad_Info_Msg
{
    public int adCount;
    public int adCar;
    public int adLuck;
    public int freeCar;
    public int freeLuck;
    public int adAward;
}
