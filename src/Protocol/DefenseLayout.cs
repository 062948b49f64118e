using System.Collections.Generic;

/// <summary>A defence layout: its slot, map and units, and the solution that proves it.</summary>
public class DefenseLayout
{
    public int pos;
    public int mapId;
    public List<UnitsData> units = new List<UnitsData>();
    public List<int> solution = new List<int>();
}
