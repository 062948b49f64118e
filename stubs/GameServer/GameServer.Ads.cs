// Stand-in for the game's server: what watching an ad gives. An ad gives goods of a type and amount
// that an ad offer holds: a lottery ticket while ad draws are left, the shop's ad pack, or the first
// top-up ad row; enough ads make the first top-up ad reward claimable.
public partial class GameServer
{
    private bool IsAdOffer(int type, int value)
    {
        if (type == (int)GoodsType.LOTTERY && value == 1)
            return player.adLuck > 0;
        foreach (TTreasure t in Table<TTreasure>())
        {
            if (t.buyType != 4 && t.ID != FirstRechargeAdPack)
                continue;
            string[] first = t.contain.Split('|')[0].Split('_');
            if (int.Parse(first[0]) == type && int.Parse(first[2]) == value)
                return true;
        }
        return false;
    }

    public const int FirstRechargeAdPack = 8;

    private object On(CG_AdsReward_Msg m)
    {
        string uid = player.uid.ToString();
        if (m.sign == null || UnityAdsHelper.Decrypt(m.sign, uid.Substring(uid.Length - 6)) != uid)
            return Error("广告校验失败");
        if (!IsAdOffer(m.type, m.value))
            return Error("广告奖励无效");
        if (m.type == (int)GoodsType.LOTTERY)
            player.adLuck--;
        player.adCount++;
        int needed = int.Parse(System.Array.Find(Table<TCommonConstantHoriz>(), c => c.ID == 133).value);
        if (player.adAward == 0 && player.adCount >= needed)
            player.adAward = 1;
        GC_Reward_Msg msg = Grant(m.type + "_0_" + m.value);
        msg.ad = AdInfo();
        return msg;
    }
}
