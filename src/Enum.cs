/// <summary>
/// Shared enums name the game's states, events, page kinds, currencies and server result codes as
/// fixed integer sets. Where a member has an explicit value, that integer stays the same whatever
/// the order of the members. Where it has none, it takes the previous value plus one, starting at
/// zero. So adding a member in the middle of an implicit enum shifts every later value.
/// </summary>
public enum AdmiEditMapModeState { none, load, edit };
public enum AttackModeState { none, load, waitDecision, waitOrder, catGo, fastItem, gardSkill, gardAttack, gardGo, slowItem, failReload, success, lose };
/// <summary>
/// Has the same members in the same order as AttackModeState, minus the final lose. So every shared
/// member has the same integer in both types.
/// </summary>
public enum CheckModeState { none, load, waitDecision, waitOrder, catGo, fastItem, gardSkill, gardAttack, gardGo, slowItem, failReload, success };
public enum EReconnectType
{
    ReconnectWithoutLoginUI,
    ReconnectWithLoginUI,
}
public enum AccountGroupType
{
    Home,
    Base,
}
public enum EditModeState { none, load, edit };
public enum AttackType
{
    Match = 0,
    Archives = 1,
    BackAttack = 2,
    DirectMatch = 3,
}
/// <summary>
/// Starts at 1, so default(AttackType1), which is zero, matches no named member.
/// </summary>
public enum AttackType1
{
    PVP = 1,
    PVE = 2,
}
/// <summary>
/// Dispatch and CollectMoney also appear in BattleViewEvent. They are separate types, so a value of
/// one does not compare equal to the other without a cast.
/// </summary>
public enum BattleEvent
{
    CollectMoney,
    CollectSingleMoney,
    MoneyReachCollector,
    Dispatch,
    MoneyAdd,
    MoneyReduce,
    KillAllMonster,
}
public enum BattleLogType
{
    DefendLog = 1,
    AttackLog = 2,
}
/// <summary>
/// 战斗界面的事件
/// </summary>
public enum BattleViewEvent
{
    Pause,
    Resume,
    ExitMap,
    Dispatch,
    CollectMoney,
    ClickCoinIcon,
}
public enum BlueDiamondsViewEvent
{
    ClickBlueDiamondsDailyGetBtn,
    ClickBlueDiadmondDailyGiftItem,
}
/// <summary>
/// None is 0 and the pages follow implicitly, from LotteryPage = 1 through NewProductsPage = 11.
/// </summary>
public enum ActivePageType
{
    None = 0,

    LotteryPage,
    FishShopPage,
    RechargePage,
    SevenDayPage,
    EveryDayPage,
    SharePage,
    VipPage,
    SevenNewYearPage,
    NewYearSkinPage,
    GroupGiftPage,
    NewProductsPage,
}
/// <summary>
/// The order is UnDone = 0, DoneUnGet = 1, IsDoneAndGet = 2.
/// </summary>
public enum ActiveState
{
    //未完成
    UnDone,
    //已完成未领取
    DoneUnGet,
    //已完成并领取
    IsDoneAndGet,
}
/// <summary>
/// Each value is 1000 times the ActivePageType value of the page with the matching name. For
/// example, Lottery = 1000 matches LotteryPage = 1, and SevenNewYear = 8000 matches
/// SevenNewYearPage = 8. NewYearSkinPage, GroupGiftPage and NewProductsPage have no entry here.
/// </summary>
public enum ActiveRedPt
{
    Lottery = 1000,
    FishShop = 2000,
    Recharge = 3000,
    SevenDay = 4000,
    EveryDay = 5000,
    Share = 6000,
    Vip = 7000,
    SevenNewYear = 8000,
}
/// <summary>
/// The values are not contiguous (24, 25, 998, 999). Casting any other integer gives a value with
/// no name.
/// </summary>
public enum ActiveType
{
    /// <summary>
    /// 7天活动类型
    /// </summary>
    SevenDay = 24,
    /// <summary>
    /// 每天活动类型
    /// </summary>
    EveryDay = 25,
    /// <summary>
    /// 充值活动,
    /// </summary>
    recharge = 998,
    /// <summary>
    /// 分享活动,
    /// </summary>
    Share = 999,
}
public enum AccelerateType
{
    /// <summary>
    /// 金币加速
    /// </summary>
    GoldSpeedUp = 1,
    /// <summary>
    /// 钻石直接完成
    /// </summary>
    DiamondFinish = 2,
    /// <summary>
    /// 取消升级
    /// </summary>
    CancelUpgrade = 3,
    /// <summary>
    /// 普通完成
    /// </summary>
    NormalFinish = 4,
    /// <summary>
    /// 广告完成
    /// </summary>
    AdsUpgrade = 5,
}
/// <summary>
/// Numbering starts at 2, so 1 and 0 have no named member.
/// </summary>
public enum BuyType
{
    Diamond = 2,
    Recharge = 3,
    Ads = 4,
    Card = 5,
    Gold = 6,
}
public enum CheckViewOpenFrom
{
    other = 0,
    //查看进度界面
    Cultivate = 1,
}
public enum CardEvent
{
    /// <summary>
    /// 点击新的卡片
    /// </summary>
    ClickNewCard,
}
/// <summary>
/// HandBook is fixed at 0 and the rest count up implicitly, ending at catTime = 6.
/// </summary>
public enum CultivateType
{
    HandBook = 0,
    LevelUp,
    Cancel,
    Skin,
    Warehouse,
    Change,
    catTime
}
public enum ChatType
{
    None,
    World,
    Guid,
    Private,
}
/// <summary>
/// Each named build carries its display text in an EnumName attribute. Values skip 3, and None sits
/// apart at 999.
/// </summary>
public enum BuildType
{
    /// <summary>
    /// 内部测试服
    /// </summary>
    [EnumName("内部测试服")]
    Develop = 1,
    /// <summary>
    /// 世界服
    /// </summary>
    [EnumName("世界服")]
    World = 2,
    /// <summary>
    /// 斗鱼服
    /// </summary>
    [EnumName("斗鱼服")]
    Douyu = 4,
    /// <summary>
    /// 外网测试服
    /// </summary>
    [EnumName("外网测试服")]
    PreRelease = 5,
    None = 999,
}
public enum DefaultUnitType
{
    Trap = 1,
    Build = 2,
    BoxAndDoor = 3,
}

public enum CatSkinOffSet
{
    DEFAULT_CAT = 0,
    ENEMY_CAY = 1,
}

/// <summary>
/// GrowGold is 1 here and in AccountType, but GrowStone is 2 here while AccountType.Stone is 4. So
/// an integer cast between the two types does not map these members name for name.
/// </summary>
public enum CollectResType
{
    GrowGold = 1,
    GrowStone = 2,
}
/// <summary>
/// 表格类型
/// </summary>
public enum ConfigTypeEnum
{
    /// <summary>
    /// All values are explicit and contiguous, from Map = 0 through TServer = 7.
    /// </summary>
    Map = 0,
    GameValue = 1,
    TaskInfo = 2,
    GuideContext = 3,
    GuideInfo = 4,
    LevelUpInfo = 5,
    TMoreLanguage = 6,
    TServer = 7,
};

/// <summary>
/// None = 0 makes the default value None. The other values run from 1 to 9 with no gaps.
/// </summary>
public enum AccountType
{
    None = 0,
    GrowGold = 1,           //成长金
    SystemGold = 2, //系统金
    Diamond = 3,        //钻石
    Stone = 4,          //成长石
    Cup = 5,                //奖杯
    Shield = 6,         //盾
    Worker = 7,         //工人
    GoldCard = 8,       //金卡
    DamagePerStep = 9,  //伤害每一步
}
public enum EditType
{
    //切换场景,
    TestChangeMap = 0,
    //编辑
    Edit = 1,
    //升级
    LevelUp = 2,
};
public enum DevelopMapViewEvent
{
    /// <summary>
    /// 打开宝箱
    /// </summary>
    OpenChest,
}
/// <summary>
/// All values are implicit, starting at 0. Inserting a member anywhere shifts the integer of every
/// effect after it.
/// </summary>
public enum EffectType
{
    Die_Cat,
    Die_Cat2,
    Die_Cat3,
    Attack1,
    Gold_01,
    Gold_02,
    Gold_03,
    Gem_01,
    Gem_02,
    Gem_03,
    Fire_GarD,
    Bullet,
    Die_GardA,
    Die_GardA2,
    Die_GardA3,
    Die_GardB,
    Die_GardB2,
    Die_GardB3,
    Die_GardC,
    Die_GardC2,
    Die_GardC3,
    Die_GardD,
    Die_GardD2,
    Die_GardD3,
    Die_GardE,
    Die_GardE2,
    Die_GardE3,
    Die_GardF,
    Die_GardF2,
    Die_GardF3,
    Die_GardG,
    Die_GardG2,
    Die_GardG3,
    Die_GardH,
    Die_GardH2,
    Die_GardH3,
    Die_GardI,
    Die_GardI2,
    Die_GardI3,
    Die_GardO1,
    Die_GardO2,
    Die_GardO3,
    OpenBox,
    Upgrade,
    FireUp,
    FireDown,
    Explode,
    IceAttack,
    SmallExplode,
    BlinkDown,
    BlinkUp,
    LeavesFall,
    TriggerBomb,
    ToInvisible,
    StarExpolde,
    SelectEffect,
    LongClickEffect,

    CatOutDoorEffect, //猫的开门效果
    ChangeSkin,       //更换皮肤

    PurpleStartEffect,//成功紫色星星（部分）
    YellowStartEffect,//成功黄色星星（部分）
    FireOut,          //岗哨开火效果
    ThreeFire,        //三色开火效果
    GardO_jiguang,    //岗哨射激光
    GardO_fire,        //岗哨发射子弹
}
public enum DamageModeType
{
    None,
    Attack,
    Replay
}
/// <summary>
/// The codes are 100 to 102. Parameter-invalid is 101 and version-invalid is 102, which is the
/// reverse of the order in EGetGameserverListRes.
/// </summary>
public enum EGetServerInfoListRes
{
    //根据客户端传回的平台id和当前版本平台列表。
    CLIENT_PUB_SERVE_OK = 100,       //成功返回平台列表
    CLIENT_PUB_SERVE_PARAM_INVALID = 101,   //参数错误
    CLIENT_PUB_SERVE_CLIENTBATCH_INVALID = 102, //无效客户端版本
}
public enum ELabelContentType
{
    Text,
    Key,
}
/// <summary>
/// The codes are 200 to 203. Version-invalid is 201 and parameter-invalid is 202, the opposite of
/// EGetServerInfoListRes.
/// </summary>
public enum EGetGameserverListRes
{
    CLIENT_GAME_SERVE_OK = 200,       //成功返回平台列表
    CLIENT_GAME_SERVE_CLIENTBATCH_INVALID = 201,   //无效客户端版本
    CLIENT_GAME_SERVE_PARAM_INVALID = 202,   //参数错误
    CLIENT_GAME_SERVE_NULLLIST = 203, //地区列表为空
}
public enum CheckState
{
    Succeed,
    Failed,
    Wait,
}
