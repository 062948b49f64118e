/// <summary>The request of NetMsgControl.RequestGuildBoxReward: claims the guild box.</summary>
public class CG_GuildBoxReward_Msg
{
}
