/// <summary>A day of the monthly sign-in and its reward.</summary>
public class TActivityDaySignIn
{
    public int ID;
    public int month;
    public int day;
    public string reward;
}
