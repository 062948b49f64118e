/*
 * Titles the tab with the player's guild name and makes one line per member: name, job and cups.
 * Jobs 0, 1 and 2 index the job array (member, elder, leader), and any other value throws.
 */
using System.Collections.Generic;

/// <summary>The guild members tab: each member with its job.</summary>
public class UnionMemberListPage : PlayerListPage
{
    protected override string Title
    {
        get { return Singleton<UnionModel>.Instance.MyUnion.name; }
    }

    protected override List<string> Rows()
    {
        string[] jobs = { "成员", "长老", "会长" };
        return Singleton<UnionModel>.Instance.MyUnion.members.ConvertAll(m => StrUtil.GetText("{0}  {1}  奖杯:{2}", m.player.name, StrUtil.GetText(jobs[(int)m.job]), m.player.cup));
    }
}
