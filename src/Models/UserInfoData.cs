/// <summary>The player's account as the server sends it; the spirits' end times are in ms.</summary>
public class UserInfoData
{
    public long uid;
    public string image;
    public int diamond;
    public int doubleCard;
    public long yellowEndTime;
    public long violetEndTime;
}
