/// <summary>Tabs of the friends and guild panel; None is below every tab.</summary>
public enum UFPageType
{
    None = -1,
    UnionLogPage = 0,
    UnionListPage = 1,
    UnionBoxPage = 2,
    FriendListPage = 3,
    FriendReqPage = 4,
    FriendAddPage = 5,
}
