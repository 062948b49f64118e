using System.Collections.Generic;

/// <summary>An element the server changed, and the new amounts of the goods it cost or gave back.</summary>
public class GC_Element_Msg
{
    public ElementInfo element;
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
    public List<int> skins = new List<int>();
}
