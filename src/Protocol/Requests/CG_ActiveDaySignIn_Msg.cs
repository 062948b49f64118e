/// <summary>The request of NetMsgControl.RequestActiveDaySignIn.</summary>
public class CG_ActiveDaySignIn_Msg
{
}
