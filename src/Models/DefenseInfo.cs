using System.Collections.Generic;

/// <summary>A layout slot of the player: its units and the solution that proves it.</summary>
public class DefenseInfo
{
    public List<UnitsData> units = new List<UnitsData>();
    public List<int> solution = new List<int>();
}
