using System.Collections.Generic;

/// <summary>A list of players: friends, requests, recommendations or a search.</summary>
public class GC_FriendList_Msg
{
    public List<GayfriendInfo> list = new List<GayfriendInfo>();
    /// <summary>The friends already given a gift today.</summary>
    public List<long> given = new List<long>();
}
