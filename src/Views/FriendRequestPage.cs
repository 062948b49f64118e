using System.Collections.Generic;

/// <summary>The friend requests tab: the players who asked to be friends.</summary>
public class FriendRequestPage : PlayerListPage
{
    protected override string Title
    {
        get { return Singleton<FriendModel>.Instance.Requests.Count > 0 ? "好友申请" : "暂无好友申请"; }
    }

    protected override List<string> Rows()
    {
        return Singleton<FriendModel>.Instance.Requests.ConvertAll(f => StrUtil.GetText("{0}(ID:{1})  奖杯:{2}", f.name, f.id, f.cup));
    }
}
