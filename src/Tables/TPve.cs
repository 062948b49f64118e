/// <summary>A PVE level: its map and the price of seeing its solution.</summary>
public class TPve
{
    public int ID;
    public int mapId;
    public string solutionConsume;
}
