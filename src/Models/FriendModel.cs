using System.Collections.Generic;

/// <summary>Friends (the player among them), recommendations, the searched player, requests and the gifts given today.</summary>
public class FriendModel : Singleton<FriendModel>
{
    public const int MaxFriends = 50;

    public GayfriendInfo SearchFriend;
    /// <summary>The players who asked to be friends.</summary>
    public List<GayfriendInfo> Requests = new List<GayfriendInfo>();
    private List<GayfriendInfo> friends = new List<GayfriendInfo>();
    private List<GayfriendInfo> recommends = new List<GayfriendInfo>();
    private List<long> given = new List<long>();

    public void SetFriends(List<GayfriendInfo> list, List<long> givenToday)
    {
        friends = list;
        given = givenToday;
    }

    public void SetRecommends(List<GayfriendInfo> list)
    {
        recommends = list;
    }

    public void RemoveFriend(long uid)
    {
        friends.RemoveAll(f => f.id == uid);
    }

    private bool IsMe(GayfriendInfo f)
    {
        return f.id == Singleton<UserModel>.Instance.UserId;
    }

    /// <summary>True when the friend list is full.</summary>
    public bool IsCapacity
    {
        get { return friends.FindAll(f => !IsMe(f)).Count >= MaxFriends; }
    }

    /// <summary>The friends and the player, most cups first.</summary>
    public List<GayfriendInfo> GetFriendList()
    {
        List<GayfriendInfo> list = new List<GayfriendInfo>(friends);
        list.Sort((a, b) => b.cup.CompareTo(a.cup));
        return list;
    }

    public List<GayfriendInfo> GetFriendRecommendList()
    {
        return recommends;
    }

    /// <summary>True while a friend is left to give a gift to today.</summary>
    public bool HaveGive()
    {
        return friends.Exists(f => !IsMe(f) && !given.Contains(f.id));
    }

    public bool IsFriendByUid(long uid)
    {
        return friends.Exists(f => f.id == uid && !IsMe(f));
    }

    public bool IsGiveByUid(long uid)
    {
        return given.Contains(uid);
    }

    /// <summary>Every friend counts as given a gift today.</summary>
    public void UpdataAllGive()
    {
        foreach (GayfriendInfo f in friends)
            if (!IsMe(f) && !given.Contains(f.id))
                given.Add(f.id);
    }

    public void UpdateGiveFriend(long uid)
    {
        if (!given.Contains(uid))
            given.Add(uid);
    }
}
