/// <summary>The request of NetMsgControl.RequestAchieveTaskList.</summary>
public class CG_AchieveTaskList_Msg
{
}
