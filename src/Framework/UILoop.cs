using System.Collections.Generic;

/// <summary>
/// The reusable rows of a UILoopGroup.
/// </summary>
public class UILoop<T> where T : LoopItemBase
{
    public List<T> LoopItemList = new List<T>();
}
