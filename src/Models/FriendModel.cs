using System;
using System.Collections.Generic;

/// <summary>Friends, recommendations, the searched player and the gifts given today.</summary>
public class FriendModel : Singleton<FriendModel>
{
    public GayfriendInfo SearchFriend;
    /// <summary>The players who asked to be friends.</summary>
    public List<GayfriendInfo> Requests = new List<GayfriendInfo>();

    public bool IsCapacity
    {
        get { throw new NotImplementedException("#9"); }
    }

    public List<GayfriendInfo> GetFriendList()
    {
        throw new NotImplementedException("#9");
    }

    public List<GayfriendInfo> GetFriendRecommendList()
    {
        throw new NotImplementedException("#9");
    }

    public bool HaveGive()
    {
        throw new NotImplementedException("#9");
    }

    public bool IsFriendByUid(long uid)
    {
        throw new NotImplementedException("#9");
    }

    public bool IsGiveByUid(long uid)
    {
        throw new NotImplementedException("#9");
    }

    public void UpdataAllGive()
    {
        throw new NotImplementedException("#9");
    }

    public void UpdateGiveFriend(long uid)
    {
        throw new NotImplementedException("#9");
    }
}
