using System.Collections.Generic;

/// <summary>The player's role: account, goods, elements, skins, layouts, ad counters, and the server time (ms).</summary>
public class GC_Role_Msg
{
    public long uid;
    public string name;
    public string image;
    public int cup;
    public int mapId;
    public int mapLevel;
    public int doubleCard;
    public long yellowEndTime;
    public long violetEndTime;
    public int enableLayout;
    public bool needForceLayout;
    public long battleId;
    public long guildId;
    public long serverTime;
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
    public List<ElementInfo> elements = new List<ElementInfo>();
    public List<int> skins = new List<int>();
    public List<DefenseLayout> layouts = new List<DefenseLayout>();
    public GC_Ad_Info_Msg ad = new GC_Ad_Info_Msg();
    public int firstRecharge;
    public List<int> boughtPacks = new List<int>();
    /// <summary>What a layout answer gave (the forced layout's reward).</summary>
    public List<NetRewardItem> rewardList = new List<NetRewardItem>();
    /// <summary>The defences since the last login.</summary>
    public List<DefenseRecordInfo> beAttacked = new List<DefenseRecordInfo>();
}
