/// <summary>
/// One reward of a PVE win: item type and count.
/// </summary>
public class PVERewardItem
{
    public int itemType;
    public int itemNum;
}
