// Stand-in for the game's server: its state, as the seed file holds it.
using System.Collections.Generic;

public class ServerState
{
    /// <summary>0 open, 1 under maintenance, 2 open only to the accounts of whiteList.</summary>
    public int serverState;
    public List<long> whiteList = new List<long>();
    public ServerPlayer newPlayer = new ServerPlayer();
    public List<ServerPlayer> players = new List<ServerPlayer>();
    public List<ServerActivity> activities = new List<ServerActivity>();
    public ServerActivityRewards rewards = new ServerActivityRewards();
    public List<ServerCdk> cdks = new List<ServerCdk>();
    public List<ServerGuild> guilds = new List<ServerGuild>();
    public List<ServerPveLevel> pveLevels = new List<ServerPveLevel>();
    public List<ServerBattle> records = new List<ServerBattle>();
    public long nextBattleId;
    /// <summary>The server's time (ms) at its last save.</summary>
    public long savedAt;
    /// <summary>The players reported, and from where.</summary>
    public List<CG_Report_Msg> reports = new List<CG_Report_Msg>();
    /// <summary>The system gold a friend's gift gives.</summary>
    public int friendGift = 50;
    /// <summary>The share event running (a TEvaluationSharing id).</summary>
    public int shareId = 1;
}

/// <summary>A player on the server.</summary>
public class ServerPlayer
{
    public long uid;
    public string name = "";
    public string image = "";
    public bool banned;
    public string banText = "";
    public string country = "";
    /// <summary>Amounts by account or goods type (1 grow gold, 2 system gold, 3 diamond, 4 stone, …).</summary>
    public Dictionary<string, long> goods = new Dictionary<string, long>();
    public int cup;
    public int mapId = 1;
    public int mapLevel = 1;
    public int doubleCard;
    public long yellowEndTime;
    public long violetEndTime;
    public List<ServerElement> elements = new List<ServerElement>();
    public List<int> skins = new List<int>();
    /// <summary>The layout slots (pos 1 to 3), the enabled one, and the map a map change goes to (0: none).</summary>
    public List<DefenseLayout> layouts = new List<DefenseLayout>();
    public int enableLayout = 1;
    /// <summary>When the player last loaded the role (ms).</summary>
    public long lastLogin;
    public int pendingMap;
    public bool needForceLayout;
    public long battleId;
    public ServerBattle battle;
    /// <summary>First top-up: 0 not yet, 1 claimable, 2 claimed.</summary>
    public int firstRecharge;
    /// <summary>The treasure packs bought before (their first purchase gave double).</summary>
    public List<int> boughtPacks = new List<int>();
    public long guildId;
    public int pveLevel;
    public List<ActivityStateBean> dailyTasks = new List<ActivityStateBean>();
    public List<ActivityStateBean> achievements = new List<ActivityStateBean>();
    public List<ActivityStateBean> mails = new List<ActivityStateBean>();
    public List<long> friendRequests = new List<long>();
    public List<long> friends = new List<long>();
    /// <summary>The friends given a gift today.</summary>
    public List<long> given = new List<long>();
    /// <summary>The day of the seven-day login (1 to 7) and the days claimed.</summary>
    public int sevenDay = 1;
    public List<int> sevenDayClaimed = new List<int>();
    /// <summary>The game days (yyyyMMdd) whose sign-in is claimed.</summary>
    public List<int> signInClaimed = new List<int>();
    /// <summary>The daily top-up tiers bought today, and the box: 0 not reached, 1 claimable, 2 claimed.</summary>
    public List<int> rechargeBought = new List<int>();
    public int dayRechargeBox;
    /// <summary>The month and year cards' end times (ms), and whether today's card rewards are claimed.</summary>
    public long monthCardEnd;
    public long yearCardEnd;
    public bool monthCardClaimed;
    public bool yearCardClaimed;
    /// <summary>The day of the holiday seven days and the days claimed.</summary>
    public int newYearDay = 1;
    public List<int> newYearClaimed = new List<int>();
    /// <summary>The skin gift: the daily gift and the skin purchase (1 available, 2 done).</summary>
    public int skinGiftDayState = 1;
    public int skinGiftBuyState = 1;
    /// <summary>The lottery: draws made, the boxes claimed, and the drawn rows not yet given.</summary>
    public int lotteryCount;
    public List<int> lotteryBoxes = new List<int>();
    public List<ActivityStateBean> lotteryPending = new List<ActivityStateBean>();
    /// <summary>Ads: watched today, ad doubles and ad draws left, free doubles and free draws left, first top-up ad reward (1 claimable).</summary>
    public int adCount;
    public int adCar = 3;
    public int adLuck = 3;
    public int freeCar = 1;
    public int freeLuck = 1;
    public int adAward;
    /// <summary>The share event: 0 not shared, 1 shared; and the rating it shows.</summary>
    public int shareState;
    public int shareValue;

    public long Get(int type)
    {
        long v;
        return goods.TryGetValue(type.ToString(), out v) ? v : 0;
    }

    public void Add(int type, long amount)
    {
        goods[type.ToString()] = Get(type) + amount;
    }
}

/// <summary>An element of a player: only id, table id, level, skin and upgrade end (ms, 0 when idle).</summary>
public class ServerElement
{
    public long onlyId;
    public int code;
    public int level;
    public int useSkin;
    public long upgradeEnd;
    public bool isVision;
}
