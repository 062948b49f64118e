/// <summary>The request of NetMsgControl.RequestFriendGive.</summary>
public class CG_FriendGive_Msg
{
    public long uid;
}
