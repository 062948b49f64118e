// Stand-in for the game's server: what a paid purchase gives, and the first top-up reward.
public partial class GameServer
{
    private object On(CG_Recharge_Msg m)
    {
        switch (m.kind)
        {
            case 1:
                {
                    TTreasure pack = System.Array.Find(Table<TTreasure>(), t => t.ID.ToString() == m.productId);
                    if (pack == null || (pack.buyType != 1 && pack.buyType != 2))
                        return Error("商品不存在");
                    // A pack's first purchase gives its goods twice.
                    bool first = !player.boughtPacks.Contains(pack.ID);
                    player.boughtPacks.Add(pack.ID);
                    if (player.firstRecharge == 0)
                        player.firstRecharge = 1;
                    return Grant(first ? pack.contain + "|" + pack.contain : pack.contain);
                }
            case 2:
                {
                    TTailyRecharge tier = System.Array.Find(Table<TTailyRecharge>(), t => t.ID.ToString() == m.productId);
                    if (tier == null || player.rechargeBought.Contains(tier.ID))
                        return Error("今日已购买");
                    player.rechargeBought.Add(tier.ID);
                    if (player.dayRechargeBox == 0)
                        player.dayRechargeBox = 1;
                    return Grant(tier.reward);
                }
            case 3:
                {
                    if (player.skinGiftBuyState == 2)
                        return Error("已购买");
                    player.skinGiftBuyState = 2;
                    return Grant(System.Array.Find(Table<TCommonConstantHoriz>(), c => c.ID == 150).value);
                }
            default:
                return Error("商品不存在");
        }
    }

    /// <summary>The first top-up reward, once: after the first purchase, or after enough ads.</summary>
    private object On(CG_FirstRechargeReward_Msg m)
    {
        if (player.firstRecharge != 1 && player.adAward != 1)
            return Error(player.firstRecharge == 2 || player.adAward == 2 ? "该活动已完成" : "首充后才能领取");
        if (player.firstRecharge == 1)
            player.firstRecharge = 2;
        if (player.adAward == 1)
            player.adAward = 2;
        GC_Reward_Msg msg = Grant(State.rewards.firstRecharge);
        msg.ad = AdInfo();
        msg.firstRecharge = player.firstRecharge;
        return msg;
    }
}
