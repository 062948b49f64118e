using System.Collections.Generic;

/// <summary>A battle: who defends, on which map, with which layout, and what each star count (0 to 3) wins.</summary>
public class GC_Opponent_Msg
{
    public long battleId;
    public long uid;
    public string name;
    public string image;
    public int mapId;
    public int mapLevel;
    public List<UnitsData> units = new List<UnitsData>();
    public List<PlayerReward> rewardList = new List<PlayerReward>();
}
