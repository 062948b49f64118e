// Stand-in for the game's server: the player's elements: upgrades (paid in grow gold, ending at
// their time, finished early for diamonds, cancelled for half the cost back) and skins.
public partial class GameServer
{
    private ServerElement Element(long onlyId)
    {
        ServerElement e = player.elements.Find(x => x.onlyId == onlyId);
        if (e == null)
            throw new System.Exception("元素不存在");
        return e;
    }

    private TElementLevel Level(ServerElement e, int level)
    {
        return System.Array.Find(Table<TElementLevel>(), l => l.element == e.code && l.level == level);
    }

    private readonly System.Collections.Generic.List<GC_Element_Msg> finished = new System.Collections.Generic.List<GC_Element_Msg>();

    /// <summary>A player's upgrades whose time is over are done; the server tells the logged-in client of each.</summary>
    private void FinishUpgrades(ServerPlayer p)
    {
        foreach (ServerElement e in p.elements)
            if (e.upgradeEnd > 0 && e.upgradeEnd <= Now())
            {
                LevelUp(p, e);
                if (p == player)
                    finished.Add(ElementMsg(e));
            }
    }

    /// <summary>An element's upgrade is done; its units in its owner's layouts take the new level.</summary>
    private void LevelUp(ServerPlayer p, ServerElement e)
    {
        e.level++;
        e.upgradeEnd = 0;
        // Copies, so that the recorded battles keep the levels they were fought at.
        p.layouts = p.layouts.ConvertAll(CopyLayout);
        foreach (DefenseLayout l in p.layouts)
            foreach (UnitsData u in l.units)
                if (u.onlyId == e.onlyId)
                    u.level = e.level;
    }

    /// <summary>What the server sends unasked: the elements whose upgrade is over.</summary>
    public System.Collections.Generic.List<GC_Element_Msg> TakeFinishedUpgrades()
    {
        if (player != null)
            FinishUpgrades(player);
        System.Collections.Generic.List<GC_Element_Msg> msgs = new System.Collections.Generic.List<GC_Element_Msg>(finished);
        finished.Clear();
        if (msgs.Count > 0)
            Save();
        return msgs;
    }

    private GC_Element_Msg ElementMsg(ServerElement e, params int[] goodsTypes)
    {
        GC_Element_Msg msg = new GC_Element_Msg { element = new ElementInfo { id = (int)e.onlyId, code = e.code, level = e.level, useSkin = e.useSkin, upgradeEnd = e.upgradeEnd, isVision = e.isVision }, skins = new System.Collections.Generic.List<int>(player.skins) };
        foreach (int type in goodsTypes)
            msg.goods.Add(new ShowItemInfo { itemType = type, itemNum = (int)player.Get(type) });
        return msg;
    }

    private object On(CG_UpgradeElement_Msg m)
    {
        ServerElement e = Element(m.onlyId);
        if (e.upgradeEnd > 0)
            return Error("正在升级中");
        TElementLevel next = Level(e, e.level + 1);
        if (next == null)
            return Error("已满级");
        if (player.Get((int)AccountType.GrowGold) < next.upgradeCost)
            return Error("金币不足");
        player.Add((int)AccountType.GrowGold, -next.upgradeCost);
        e.upgradeEnd = Now() + next.upgradeTime * 1000L;
        return ElementMsg(e, (int)AccountType.GrowGold);
    }

    /// <summary>Type 2 finishes the upgrade for diamonds (one a minute left); type 3 cancels it for half its cost back.</summary>
    private object On(CG_AccelerateUpgradeElement_Msg m)
    {
        ServerElement e = Element(m.onlyId);
        if (e.upgradeEnd == 0)
            return Error("没有正在进行的升级");
        TElementLevel next = Level(e, e.level + 1);
        if (m.accelerateType == (int)AccelerateType.CancelUpgrade)
        {
            e.upgradeEnd = 0;
            player.Add((int)AccountType.GrowGold, next.upgradeCost / 2);
            return ElementMsg(e, (int)AccountType.GrowGold);
        }
        if (m.accelerateType != (int)AccelerateType.DiamondFinish)
            return Error("加速类型错误");
        int cost = (int)System.Math.Max(1, System.Math.Ceiling((e.upgradeEnd - Now()) / 60000.0));
        if (player.Get((int)AccountType.Diamond) < cost)
            return Error("钻石不足");
        player.Add((int)AccountType.Diamond, -cost);
        LevelUp(player, e);
        return ElementMsg(e, (int)AccountType.Diamond);
    }

    /// <summary>An element wears a skin the player owns, or one that comes with it.</summary>
    private object On(CG_UseSkinFunction_Msg m)
    {
        ServerElement e = Element(m.onlyId);
        TSkin skin = System.Array.Find(Table<TSkin>(), s => s.ID == m.skinId);
        TElement ele = System.Array.Find(Table<TElement>(), t => t.ID == e.code);
        if (skin == null || skin.actionType != ele.actionType || (skin.buyType != 1 && !player.skins.Contains(skin.ID)))
            return Error("尚未拥有该皮肤");
        e.useSkin = skin.ID;
        return ElementMsg(e);
    }

    /// <summary>Buys a diamond skin (buyType 2) and puts it on the element.</summary>
    private object On(CG_BuySkinFunction_Msg m)
    {
        ServerElement e = Element(m.onlyId);
        TSkin skin = System.Array.Find(Table<TSkin>(), s => s.ID == m.skinId);
        if (skin == null || skin.buyType != 2)
            return Error("该皮肤无法购买");
        int price = int.Parse(skin.buyTypePar);
        if (player.Get((int)AccountType.Diamond) < price)
            return Error("钻石不足");
        player.Add((int)AccountType.Diamond, -price);
        if (!player.skins.Contains(skin.ID))
            player.skins.Add(skin.ID);
        e.useSkin = skin.ID;
        return ElementMsg(e, (int)AccountType.Diamond);
    }
}
