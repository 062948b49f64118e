using System.Collections.Generic;

/// <summary>A draw's rows (drop ids; state 1 when it converts because the player has it), and the tickets left.</summary>
public class GC_LotteryDraw_Msg
{
    public List<ActivityStateBean> list = new List<ActivityStateBean>();
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
}
