/// <summary>The request of NetMsgControl.RequestFriendRemove: a friend removed.</summary>
public class CG_FriendRemove_Msg
{
    public long uid;
}
