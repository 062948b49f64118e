/// <summary>The request of NetMsgControl.RequestFriendList.</summary>
public class CG_FriendList_Msg
{
}
