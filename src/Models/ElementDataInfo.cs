/// <summary>One element of the player: its table row, level, skin and upgrade state.</summary>
public class ElementDataInfo
{
    public long OnlyId;
    public string Name;
    public TElement Table;
    public UnitType type;
    public int Level;
    public long upgradeEndTime;
    public bool IsVision;
    public int useSkin;

    /// <summary>True while its upgrade runs.</summary>
    public bool IsUpgrade
    {
        get { return upgradeEndTime > TimeUtility.LastSrvTimeNow(); }
    }
}
