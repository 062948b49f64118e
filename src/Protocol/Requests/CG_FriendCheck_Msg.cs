/// <summary>The request of NetMsgControl.RequestFriendCheck: accepts (agree) or refuses uid's friend request.</summary>
public class CG_FriendCheck_Msg
{
    public long uid;
    public bool agree;
}
