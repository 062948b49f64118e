/*
 * A PVE win's stars and rewards; the reward list starts empty, not null.
 */
using System.Collections.Generic;

public class PVEWin
{
    public int star;
    public List<PVERewardItem> reward = new List<PVERewardItem>();
}
