/// <summary>The request of NetMsgControl.RequestFriendSearch.</summary>
public class CG_FriendSearch_Msg
{
    public long uid;
}
