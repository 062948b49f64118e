// Stand-in for the game's server: the lottery (weighted draws, its milestone boxes) and the fish shop.
using System.Collections.Generic;

public partial class GameServer
{
    public const int Tickets = 11;
    public const int LotteryCosts = 33;
    public const int LotteryBoxes = 32;

    private object On(CG_ActiveLotteryData_Msg m)
    {
        CheckRunning(1);
        return new GC_Show_LuckDrawInfo_Msg { ids = new List<int>(player.lotteryBoxes), count = player.lotteryCount };
    }

    /// <summary>Draws once or ten times by the drop weights, paying with tickets or a free draw.</summary>
    private object On(CG_ActiveDoLottery_Msg m)
    {
        CheckRunning(1);
        if (m.useType == (int)UseType.free)
        {
            if (m.type != (int)LotteryType.Once || player.freeLuck <= 0)
                return Error("没有免费次数");
            player.freeLuck--;
        }
        else
        {
            TSelfNumberSetting cost = System.Array.Find(Table<TSelfNumberSetting>(), r => r.type == LotteryCosts && r.count == m.type);
            if (cost == null)
                return Error("抽奖类型错误");
            int need = int.Parse(cost.consume);
            if (player.Get(Tickets) < need)
                return Error("抽奖券不足");
            player.Add(Tickets, -need);
        }
        GC_LotteryDraw_Msg msg = new GC_LotteryDraw_Msg();
        TActivityLuckDrawDrop[] drops = Table<TActivityLuckDrawDrop>();
        int total = 0;
        foreach (TActivityLuckDrawDrop d in drops)
            total += d.weight;
        for (int i = 0; i < m.type; i++)
        {
            int roll = random.Next(total);
            TActivityLuckDrawDrop drawn = drops[drops.Length - 1];
            foreach (TActivityLuckDrawDrop d in drops)
            {
                if (roll < d.weight)
                {
                    drawn = d;
                    break;
                }
                roll -= d.weight;
            }
            string[] drop = drawn.drop.Split('_');
            bool converts = int.Parse(drop[0]) == SkinGoods && (player.skins.Contains(int.Parse(drop[1])) || player.lotteryPending.Exists(p => p.id == drawn.ID && p.state == 0));
            ActivityStateBean row = new ActivityStateBean { id = drawn.ID, state = converts ? 1 : 0 };
            msg.list.Add(row);
            player.lotteryPending.Add(row);
        }
        player.lotteryCount += m.type;
        msg.goods.Add(new ShowItemInfo { itemType = Tickets, itemNum = (int)player.Get(Tickets) });
        return msg;
    }

    /// <summary>Gives what the draws not yet given drew: the drop, or its conversion for a row of state 1.</summary>
    private object On(CG_ActiveLotteryReward_Msg m)
    {
        List<string> items = new List<string>();
        foreach (ActivityStateBean row in player.lotteryPending)
        {
            TActivityLuckDrawDrop drop = System.Array.Find(Table<TActivityLuckDrawDrop>(), d => d.ID == row.id);
            items.Add(row.state == 1 ? drop.conversion : drop.drop);
        }
        player.lotteryPending.Clear();
        return items.Count == 0 ? new GC_Reward_Msg() : Grant(string.Join("|", items));
    }

    private object On(CG_ActiveLotteryRewardCount_Msg m)
    {
        TSelfNumberSetting box = System.Array.Find(Table<TSelfNumberSetting>(), r => r.type == LotteryBoxes && r.count == m.boxId);
        if (box == null || player.lotteryCount < m.boxId)
            return Error("抽奖次数不足");
        if (player.lotteryBoxes.Contains(m.boxId))
            return Error("宝箱已领取");
        player.lotteryBoxes.Add(m.boxId);
        return Grant(box.consume);
    }

    /// <summary>Buys goods for diamonds at their price (the lottery tickets: one, or ten).</summary>
    private object On(CG_BuyResource_Msg m)
    {
        TMiaoElf price = System.Array.Find(Table<TMiaoElf>(), e => e.type == m.id);
        if (price == null)
            return Error("商品不存在");
        int cost = price.need * m.count;
        if (player.Get((int)GoodsType.DIAMOND) < cost)
            return Error("钻石不足");
        player.Add((int)GoodsType.DIAMOND, -cost);
        int tickets = m.id == (int)GoodsType.BUY_NEW_DRAW_TEN_LOTTERY ? (int)LotteryType.Ten : (int)LotteryType.Once;
        GC_Reward_Msg msg = Grant(Tickets + "_0_" + tickets * m.count);
        msg.goods.Add(new ShowItemInfo { itemType = (int)GoodsType.DIAMOND, itemNum = (int)player.Get((int)GoodsType.DIAMOND) });
        return msg;
    }

    private object On(CG_ActiveFishShop_Msg m)
    {
        CheckRunning(2);
        GC_FishShop_Msg msg = new GC_FishShop_Msg();
        foreach (TActivityLuckDrawShop row in Table<TActivityLuckDrawShop>())
            msg.ids.Add(row.ID);
        return msg;
    }

    /// <summary>Buys a fish shop row: a fixed goods, or a share of a store worked out as the shop shows it.</summary>
    private object On(CG_FishShopBuy_Msg m)
    {
        CheckRunning(2);
        TActivityLuckDrawShop row = System.Array.Find(Table<TActivityLuckDrawShop>(), r => r.ID == m.id);
        if (row == null)
            return Error("商品不存在");
        if (player.Get(row.priceType) < row.price)
            return Error(row.priceType == (int)GoodsType.BIGFISH ? "大鱼干不足" : "小鱼干不足");
        player.Add(row.priceType, -row.price);
        string[] goods = row.goods.Split('_');
        string items = row.conver > 0 ? goods[0] + "_0_" + Convert(row, int.Parse(goods[0])) : row.goods;
        GC_Reward_Msg msg = Grant(items);
        msg.goods.Add(new ShowItemInfo { itemType = row.priceType, itemNum = (int)player.Get(row.priceType) });
        return msg;
    }

    /// <summary>FishShopMgr.MoneyCanvertResource on the player's stores and speeds.</summary>
    private int Convert(TActivityLuckDrawShop row, int resource)
    {
        int cap = 0, speed = 0;
        foreach (ServerElement e in player.elements)
        {
            TElement ele = System.Array.Find(Table<TElement>(), t => t.ID == e.code);
            TElementLevel lv = System.Array.Find(Table<TElementLevel>(), l => l.element == e.code && l.level == e.level);
            if (lv == null)
                continue;
            if (resource == (int)GoodsType.SYSTEMGOLD && ele.unitType == (int)UnitType.Totem)
                cap += lv.capacity;
            if (resource == (int)GoodsType.SYSTEMGOLD && ele.unitType == (int)UnitType.GoldCreator)
                speed += lv.speed;
            if (resource == (int)GoodsType.STONE && ele.unitType == (int)UnitType.StoneCreator)
            {
                cap += lv.capacity;
                speed += lv.speed;
            }
        }
        bool big = row.priceType == (int)GoodsType.BIGFISH;
        int rateId = resource == (int)GoodsType.SYSTEMGOLD ? (big ? 120 : 121) : (big ? 118 : 119);
        float rate = float.Parse(System.Array.Find(Table<TCommonConstantHoriz>(), c => c.ID == rateId).value, System.Globalization.CultureInfo.InvariantCulture);
        int total = (int)System.Math.Floor(cap * row.conver);
        return (int)System.Math.Ceiling(total * 60f / (speed * rate));
    }
}
