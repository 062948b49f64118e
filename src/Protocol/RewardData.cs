/// <summary>A reward item with its valuable flag (lottery rewards).</summary>
public class RewardData
{
    public int itemType;
    public int itemId;
    public int itemNum;
    public int isPercentage;
    public bool IsValuable;
}
