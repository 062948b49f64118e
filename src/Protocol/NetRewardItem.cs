/// <summary>A reward an answer carries.</summary>
public class NetRewardItem
{
    public int itemType;
    public int itemNum;
}
