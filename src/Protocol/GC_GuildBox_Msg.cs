/// <summary>The guild box: the points the guild has, the points it opens at, and 0 filling, 1 claimable, 2 claimed.</summary>
public class GC_GuildBox_Msg
{
    public int points;
    public int target;
    public int state;
}
