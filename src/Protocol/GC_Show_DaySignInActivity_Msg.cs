/// <summary>The sign-in: today and its state (2 claimed).</summary>
public class GC_Show_DaySignInActivity_Msg
{
    public int month;
    public int day;
    public int state;
}
