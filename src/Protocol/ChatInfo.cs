/// <summary>A chat message.</summary>
public class ChatInfo
{
    public long uid;
    public string name;
    public string content;
    public long time;
}
