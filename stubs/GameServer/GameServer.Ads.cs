// Stand-in for the game's server: what watching an ad gives. The client names an ad offer by the type
// and amount of its first goods: a lottery ticket while ad draws are left, or an ad pack (the shop's,
// the first top-up's), which gives all its goods; enough ads make the first top-up ad reward claimable.
public partial class GameServer
{
    /// <summary>The goods of the ad offer whose first goods are these, or null.</summary>
    private string AdOffer(int type, int value)
    {
        if (type == (int)GoodsType.LOTTERY && value == 1)
            return player.adLuck > 0 ? type + "_0_1" : null;
        foreach (TTreasure t in Table<TTreasure>())
        {
            if (t.buyType != 4 && t.ID != FirstRechargeAdPack)
                continue;
            string[] first = t.contain.Split('|')[0].Split('_');
            if (int.Parse(first[0]) == type && int.Parse(first[2]) == value)
                return t.contain;
        }
        return null;
    }

    public const int FirstRechargeAdPack = 8;

    private object On(CG_AdsReward_Msg m)
    {
        string uid = player.uid.ToString();
        if (m.sign == null || UnityAdsHelper.Decrypt(m.sign, uid.Substring(uid.Length - 6)) != uid)
            return Error("广告校验失败");
        string offer = AdOffer(m.type, m.value);
        if (offer == null)
            return Error("广告奖励无效");
        if (m.type == (int)GoodsType.LOTTERY)
            player.adLuck--;
        player.adCount++;
        int needed = int.Parse(System.Array.Find(Table<TCommonConstantHoriz>(), c => c.ID == 133).value);
        if (player.adAward == 0 && player.adCount >= needed)
            player.adAward = 1;
        GC_Reward_Msg msg = Grant(offer);
        msg.ad = AdInfo();
        return msg;
    }
}
