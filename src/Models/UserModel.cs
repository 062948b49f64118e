using System;
using System.Collections.Generic;

/// <summary>The player's own account: goods, skins, layouts, map and cups.</summary>
public class UserModel : Singleton<UserModel>
{
    public long UserId;
    public string Name;
    public string Image;
    public int MapId;
    public int MapLevel;
    public int Cup;
    public int CurEnableLayout;
    public bool NeedForceLayout;
    /// <summary>The defences since the last login; HasExitPerfect when an attacker took all three stars.</summary>
    public List<DefenseRecordInfo> BeAttacked = new List<DefenseRecordInfo>();
    public bool HasExitPerfect;
    public long BattleId;
    public UserInfoData UserInfo = new UserInfoData();
    public UnitsData ChangeGard;
    private readonly Dictionary<int, long> goods = new Dictionary<int, long>();
    private List<int> skins = new List<int>();
    private List<DefenseLayout> layouts = new List<DefenseLayout>();

    public int GrowGold
    {
        get { return (int)GetAccountTypeNum(AccountType.GrowGold); }
    }

    public bool IsGoldFull
    {
        get { return GrowGold >= GetAccountTypeCapcity(AccountType.GrowGold); }
    }

    /// <summary>The cups the next map level asks (setting type 20: count the level, consume the cups).</summary>
    public int CurLevelUpCup
    {
        get
        {
            TSelfNumberSetting next = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(20, MapLevel + 1);
            return next == null ? 0 : int.Parse(next.consume);
        }
    }

    public List<DefenseLayout> Layouts
    {
        get { return layouts; }
    }

    public List<int> Skins
    {
        get { return skins; }
    }

    public void OnRole(GC_Role_Msg msg)
    {
        UserId = msg.uid;
        Name = msg.name;
        Image = msg.image;
        Cup = msg.cup;
        MapId = msg.mapId;
        MapLevel = msg.mapLevel;
        CurEnableLayout = msg.enableLayout;
        NeedForceLayout = msg.needForceLayout;
        BattleId = msg.battleId;
        skins = msg.skins;
        layouts = msg.layouts;
        UserInfo.uid = msg.uid;
        UserInfo.image = msg.image;
        UserInfo.doubleCard = msg.doubleCard;
        UserInfo.yellowEndTime = msg.yellowEndTime;
        UserInfo.violetEndTime = msg.violetEndTime;
        goods.Clear();
        UpdateGoods(msg.goods);
    }

    /// <summary>The defences since the last login, which only the login's role brings.</summary>
    public void OnBeAttacked(List<DefenseRecordInfo> list)
    {
        BeAttacked = list;
        HasExitPerfect = BeAttacked.Exists(r => r.start == 3);
    }

    /// <summary>Sets the amounts of the goods an answer carried, and tells the views.</summary>
    public void UpdateGoods(List<ShowItemInfo> list)
    {
        foreach (ShowItemInfo g in list)
        {
            goods[g.itemType] = g.itemNum;
            if (g.itemType == (int)AccountType.Cup)
                Cup = g.itemNum;
        }
        UserInfo.diamond = (int)GetAccountTypeNum(AccountType.Diamond);
        EventDispatcher.Instance.DispatchEvent(new BaseEvent(GameEvent.Game_Account_Update));
    }

    public void AddSkins(List<int> list)
    {
        foreach (int id in list)
            if (!skins.Contains(id))
                skins.Add(id);
    }

    /// <summary>The skins the player's elements wear.</summary>
    public List<int> getAllUseSkin()
    {
        return Singleton<ElementModel>.Instance.GetAllElements.ConvertAll(e => e.useSkin);
    }

    public int GetResourceNum(GoodsType type)
    {
        return (int)GetAccountTypeNum((AccountType)(int)type);
    }

    public long GetAccountTypeNum(AccountType type)
    {
        if (type == AccountType.Cup)
            return Cup;
        long v;
        return goods.TryGetValue((int)type, out v) ? v : 0;
    }

    /// <summary>What a store holds at most: grow gold and stone by the creators, system gold by the totem; others have no cap.</summary>
    public long GetAccountTypeCapcity(AccountType type)
    {
        ElementModel ele = Singleton<ElementModel>.Instance;
        switch (type)
        {
            case AccountType.GrowGold: return ele.GoldCapacity;
            case AccountType.SystemGold: return ele.ProetectedGoldCap;
            case AccountType.Stone: return ele.StoneCapacity;
            default: return long.MaxValue;
        }
    }

    /// <summary>The slot pos (1 to 3) is the enabled layout now.</summary>
    public void OnRetEnableLayout(int pos)
    {
        CurEnableLayout = pos;
    }

    /// <summary>The layout of slot pos (1 to 3); an empty one on the current map when the slot has none.</summary>
    public DefenseLayout GetDefenseInfo(int pos)
    {
        return layouts.Find(l => l.pos == pos) ?? new DefenseLayout { pos = pos, mapId = MapId, units = new List<UnitsData>(), solution = new List<int>() };
    }
}
