// Stand-in for the game's server: what a paid purchase gives.
public partial class GameServer
{
    private object On(CG_Recharge_Msg m)
    {
        switch (m.kind)
        {
            case 1:
                {
                    TTreasure pack = System.Array.Find(Table<TTreasure>(), t => t.ID.ToString() == m.productId);
                    if (pack == null)
                        return Error("商品不存在");
                    GC_Reward_Msg msg = Grant(pack.contain);
                    if (player.firstRecharge == 0)
                        player.firstRecharge = 1;
                    return msg;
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
}
