using System.Collections.Generic;

/// <summary>The end of a battle: its stars, the gold and cups it won, its record, and the new goods.</summary>
public class GC_AttackResult_Msg
{
    public int stars;
    public int gold;
    public int cup;
    public long recordId;
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
}
