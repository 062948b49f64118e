/// <summary>A friend or a recommended player.</summary>
public class GayfriendInfo
{
    public long id;
    public string name;
    public string pic;
    public int cup;
    public long guildId;
    public string guildName;
    public int guildPic;
}
