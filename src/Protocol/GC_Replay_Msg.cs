using System.Collections.Generic;

/// <summary>A recorded battle: its map, its layout with the cat, and the cat's moves; a paid solution's balance.</summary>
public class GC_Replay_Msg
{
    public long id;
    public int mapId;
    public List<UnitsData> units = new List<UnitsData>();
    public List<int> steps = new List<int>();
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
}
