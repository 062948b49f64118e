/// <summary>
/// An item of UILoopGroup: the loop reuses it for the data row at dataIndex.
/// </summary>
public abstract class LoopItemBase : AItemBase
{
    public int dataIndex;
}
