/// <summary>Ids of TCommonConstantHoriz rows.</summary>
public static class CommonConstType
{
    /// <summary>
    /// Values must equal the ID column of rows in TCommonConstantHoriz.json.
    /// </summary>
    public const int AdsPlatformConsist = 151;
    public const int PVPSearchMapOpenLV = 152;
    public const int PVESearchMapOpenLV = 153;
}
