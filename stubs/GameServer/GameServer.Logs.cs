// Stand-in for the game's server: what follows a battle. Its gold is doubled once, with a double
// card (one is bought for diamonds, TMiaoElf 1, when none is left), a free use or an ad use. A lost
// battle's solution is shown for grow gold (TCommonNumberSetting 2 by the defender's map level, or
// the level's TPve row), and a tenth of it goes to the defender in diamonds. The attacker may leave
// an expression on the record. The logs list a player's defences and attacks.
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>A record as a log of owner's: the other side, what was won or lost, and what followed.</summary>
    private DefenseRecordInfo Log(ServerBattle b, bool defence, ServerPlayer owner)
    {
        ServerPlayer other = Player(defence ? b.attacker : b.defender);
        PlayerReward r = b.rewards[b.stars];
        int sign = defence ? -1 : 1;
        return new DefenseRecordInfo
        {
            id = b.id, uid = other == null ? 0 : other.uid, name = other == null ? "PVE " + b.pveLevel : other.name, image = other == null ? "" : other.image,
            tmpcup = other == null ? 0 : other.cup, cup = sign * r.cup, gold = sign * r.gold * (b.doubled && !defence ? 2 : 1), diamond = b.diamond, deathTimes = b.success ? 0 : 1,
            start = b.stars, battleTime = b.time, canCounterattack = b.counterattacked ? 1 : 0, status = other != null && owner.friends.Contains(other.uid) ? 2 : 0, expressId = b.expressId,
        };
    }

    private GC_Log_Msg Logs(ServerPlayer p)
    {
        GC_Log_Msg msg = new GC_Log_Msg();
        for (int i = State.records.Count - 1; i >= 0; i--)
        {
            ServerBattle b = State.records[i];
            if (b.defender == p.uid)
                msg.defends.Add(Log(b, true, p));
            if (b.attacker == p.uid)
                msg.attacks.Add(Log(b, false, p));
        }
        return msg;
    }

    private object On(CG_Logs_Msg m)
    {
        return Logs(player);
    }

    private object On(CG_TestLog_Msg m)
    {
        ServerPlayer p = Player(m.uid);
        if (p == null)
            return Error("玩家不存在");
        return Logs(p);
    }

    /// <summary>Doubles the gold of a won battle once; useType 0 a double card, 1 a free use, 2 an ad use.</summary>
    private object Double(ServerBattle b, int useType)
    {
        if (b == null || b.stars < 1)
            return Error("没有可以加倍的战斗");
        if (b.doubled)
            return Error("已经加倍过了");
        if (useType == (int)UseType.free)
        {
            if (player.freeCar < 1)
                return Error("免费次数已用完");
            player.freeCar--;
        }
        else if (useType == (int)UseType.ads)
        {
            if (player.adCar < 1)
                return Error("观影次数已用完");
            player.adCar--;
        }
        else if (player.doubleCard > 0)
            player.doubleCard--;
        else
        {
            int price = System.Array.Find(Table<TMiaoElf>(), t => t.ID == (int)MiaoElfType.BaoJiKa).need;
            if (player.Get((int)AccountType.Diamond) < price)
                return Error("钻石不足");
            player.Add((int)AccountType.Diamond, -price);
        }
        b.doubled = true;
        player.Add((int)AccountType.GrowGold, b.rewards[b.stars].gold);
        GC_Double_Msg msg = new GC_Double_Msg { mul = 2, doubleCard = player.doubleCard };
        foreach (int type in new[] { (int)AccountType.GrowGold, (int)AccountType.Diamond })
            msg.goods.Add(new ShowItemInfo { itemType = type, itemNum = (int)player.Get(type) });
        return msg;
    }

    private object On(CG_DoubleGold_Msg m)
    {
        return Double(State.records.FindLast(r => r.attacker == player.uid && r.defender != 0), m.useType);
    }

    private object On(CG_PVEDouble_Msg m)
    {
        return Double(State.records.FindLast(r => r.attacker == player.uid && r.defender == 0 && r.pveLevel == m.level), m.useType);
    }

    /// <summary>The defence's solution of a lost battle, for its grow gold; the defender gets a tenth in diamonds.</summary>
    private object Solution(ServerBattle b, int cost)
    {
        if (b == null || b.stars > 0)
            return Error("没有失败的战斗");
        if (b.solution.Count == 0)
            return Error("对方布局没有解法");
        if (player.Get((int)AccountType.GrowGold) < cost)
            return Error("金币不足");
        player.Add((int)AccountType.GrowGold, -cost);
        ServerPlayer defender = Player(b.defender);
        if (defender != null)
        {
            defender.Add((int)AccountType.Diamond, cost / 10);
            b.diamond += cost / 10;
        }
        GC_Replay_Msg msg = Replay(b, b.solution);
        msg.goods.Add(new ShowItemInfo { itemType = (int)AccountType.GrowGold, itemNum = (int)player.Get((int)AccountType.GrowGold) });
        return msg;
    }

    private object On(CG_SeeSolution_Msg m)
    {
        ServerBattle b = State.records.Find(r => r.id == m.recordId && r.attacker == player.uid);
        ServerPlayer defender = b == null ? null : Player(b.defender);
        TCommonNumberSetting row = defender == null ? null : System.Array.Find(Table<TCommonNumberSetting>(), t => t.type == (int)NumsettingType.SolutionConsumeAndLevel && t.count == defender.mapLevel);
        return Solution(b, row == null ? 0 : int.Parse(row.consume));
    }

    private object On(CG_PVESeeSolution_Msg m)
    {
        TPve row = System.Array.Find(Table<TPve>(), t => t.ID == m.level);
        return Solution(State.records.FindLast(r => r.attacker == player.uid && r.defender == 0 && r.pveLevel == m.level), row == null ? 0 : int.Parse(row.solutionConsume));
    }

    private object On(CG_Remind_Msg m)
    {
        ServerBattle b = State.records.Find(r => r.id == m.recordId && r.attacker == player.uid && r.defender != 0);
        if (b == null)
            return Error("战斗记录不存在");
        b.expressId = m.expressId;
        return m;
    }
}
