using System.Collections.Generic;

/// <summary>The opponent: who it is and what each star count (0 to 3) wins.</summary>
public class PlayerInfoData
{
    public long uid;
    public string name;
    public string image;
    public List<PlayerReward> rewardList = new List<PlayerReward>();
}
