/// <summary>Ids of TCommonConstantHoriz rows about ads.</summary>
public static class constId_Ads
{
    public const int lottery_ads = 154;
}
