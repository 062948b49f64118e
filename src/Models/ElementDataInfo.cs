/// <summary>One element of the player: its table row, level, skin and upgrade state.</summary>
public class ElementDataInfo
{
    public long OnlyId;
    public string Name;
    public TElement Table;
    public UnitType type;
    public int Level;
    public bool IsUpgrade;
    public long upgradeEndTime;
    public bool IsVision;
    public int useSkin;
}
