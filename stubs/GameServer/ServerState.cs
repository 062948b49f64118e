// Stand-in for the game's server: its state, as the seed file holds it.
using System.Collections.Generic;

public class ServerState
{
    /// <summary>0 open, 1 under maintenance, 2 open only to the accounts of whiteList.</summary>
    public int serverState;
    public List<long> whiteList = new List<long>();
    public ServerPlayer newPlayer = new ServerPlayer();
    public List<ServerPlayer> players = new List<ServerPlayer>();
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
    public List<DefenseLayout> layouts = new List<DefenseLayout>();
    public int enableLayout;
    public bool needForceLayout;
    public long battleId;
    public long guildId;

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
