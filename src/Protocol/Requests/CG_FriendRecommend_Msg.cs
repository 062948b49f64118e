/// <summary>The request of NetMsgControl.RequestFriendRecommend.</summary>
public class CG_FriendRecommend_Msg
{
}
