/// <summary>The request of NetMsgControl.RequestFriendApply.</summary>
public class CG_FriendApply_Msg
{
    public long uid;
}
