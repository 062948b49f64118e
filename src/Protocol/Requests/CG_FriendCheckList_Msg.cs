/// <summary>The request of NetMsgControl.RequestFriendCheckList.</summary>
public class CG_FriendCheckList_Msg
{
}
