/// <summary>A guild member's job; jobs above Normal are officers.</summary>
public enum GuildMemberJob
{
    Normal = 0,
    Elder = 1,
    Leader = 2,
}
