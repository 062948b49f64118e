/// <summary>A reward item as reward panels show it.</summary>
public class ShowItemInfo
{
    public int itemType;
    public int itemId;
    public int itemNum;
    public int isPercentage;
}
