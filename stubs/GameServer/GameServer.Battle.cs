// Stand-in for the game's server: battles. A match picks another player with a layout; a PVE level
// comes from the seed. The end of a battle is scored from the cat's moves: reaching the box in as
// few moves as the shortest way is 3 stars, within three more 2 stars, else 1; not reaching it is 0.
// Every battle is recorded, for the logs and replays. A type-2 search (counterattack) names a
// defence record of the player, answered once, or a player.
using System.Collections.Generic;

/// <summary>A battle in progress or recorded.</summary>
public class ServerBattle
{
    public long id;
    public long attacker;
    public long defender;
    public int pveLevel;
    public int mapId;
    public List<UnitsData> units = new List<UnitsData>();
    public List<PlayerReward> rewards = new List<PlayerReward>();
    public List<int> steps = new List<int>();
    public bool success;
    public int stars;
    public long time;
    /// <summary>The defence's solution; whether the gold was doubled; the defender's diamonds from solution views; the message left (an expression); whether it was answered by a counterattack.</summary>
    public List<int> solution = new List<int>();
    public bool doubled;
    public int diamond;
    public int expressId;
    public bool counterattacked;
}

/// <summary>A PVE level: its map and layout.</summary>
public class ServerPveLevel
{
    public int level;
    public int mapId;
    public List<UnitsData> units = new List<UnitsData>();
    public List<int> solution = new List<int>();
    public int gold;
}

public partial class GameServer
{
    /// <summary>What each star count wins: a share of the gold, and cups (cupsAStar) only in PVP.</summary>
    private List<PlayerReward> Rewards(int gold, int cupsAStar)
    {
        List<PlayerReward> list = new List<PlayerReward>();
        for (int stars = 0; stars <= 3; stars++)
            list.Add(new PlayerReward { cup = stars * cupsAStar, gold = gold * stars / 3 });
        return list;
    }

    private GC_Opponent_Msg Start(ServerBattle b, ServerPlayer defender)
    {
        b.id = ++State.nextBattleId;
        b.attacker = player.uid;
        player.battle = b;
        player.battleId = b.id;
        return new GC_Opponent_Msg
        {
            battleId = b.id, uid = b.defender, name = defender == null ? "PVE " + b.pveLevel : defender.name, image = defender == null ? "" : defender.image,
            mapId = b.mapId, mapLevel = defender == null ? b.pveLevel : defender.mapLevel, units = b.units, rewardList = b.rewards,
        };
    }

    private object On(CG_SearchOpponent_Msg m)
    {
        if (m.type == (int)AttackType.Archives)
        {
            if (player.battle == null)
                return Error("没有进行中的战斗");
            return Start(player.battle, Player(player.battle.defender));
        }
        ServerPlayer defender;
        ServerBattle answered = m.type == (int)AttackType.BackAttack ? State.records.Find(r => r.id == m.uid && r.defender == player.uid) : null;
        if (answered != null)
        {
            if (answered.counterattacked)
                return Error("已经反击过了");
            answered.counterattacked = true;
            defender = Player(answered.attacker);
        }
        else if (m.type == (int)AttackType.BackAttack)
            defender = Player(m.uid);
        else
        {
            List<ServerPlayer> pool = State.players.FindAll(p => p.uid != player.uid && !p.banned && Defense(p) != null);
            defender = pool.Count == 0 ? null : pool[random.Next(pool.Count)];
        }
        if (defender != null)
            FinishUpgrades(defender);
        DefenseLayout layout = defender == null ? null : Defense(defender);
        if (layout == null)
            return Error("没有找到对手");
        ServerBattle b = new ServerBattle { defender = defender.uid, mapId = layout.mapId, units = layout.units, solution = layout.solution, rewards = Rewards((int)defender.Get((int)AccountType.GrowGold) / 5, 10) };
        return Start(b, defender);
    }

    /// <summary>The enabled layout of a player, when it has units.</summary>
    private static DefenseLayout Defense(ServerPlayer p)
    {
        DefenseLayout l = p.layouts.Find(x => x.pos == p.enableLayout);
        return l == null || l.units.Count == 0 ? null : l;
    }

    private object On(CG_PVEBegin_Msg m)
    {
        ServerPveLevel level = State.pveLevels.Find(l => l.level == m.level);
        if (level == null)
            return Error("关卡未开放");
        return Start(new ServerBattle { pveLevel = level.level, mapId = level.mapId, units = level.units, solution = level.solution, rewards = Rewards(level.gold, 0) }, null);
    }

    /// <summary>The wall squares of a map, as x·100 + y.</summary>
    private static HashSet<int> Walls(TMap map)
    {
        HashSet<int> walls = new HashSet<int>();
        if (!string.IsNullOrEmpty(map.walls))
            foreach (string w in map.walls.Split('|'))
                walls.Add(int.Parse(w.Split('_')[0]) * 100 + int.Parse(w.Split('_')[1]));
        return walls;
    }

    /// <summary>The fewest moves from the door to the box, walls, edges and guards and items in the way.</summary>
    private int ShortestWay(ServerBattle b)
    {
        TMap map = System.Array.Find(Table<TMap>(), t => t.ID == b.mapId);
        HashSet<int> blocked = Walls(map);
        UnitsData door = null, box = null;
        foreach (UnitsData u in b.units)
        {
            if (u.type > 200 && u.type < 400)
                blocked.Add(u.x * 100 + u.y);
            if (u.type == (int)BattleUnit.Door) door = u;
            if (u.type == (int)BattleUnit.Box) box = u;
        }
        Dictionary<int, int> dist = new Dictionary<int, int> { { door.x * 100 + door.y, 0 } };
        Queue<int> queue = new Queue<int>();
        queue.Enqueue(door.x * 100 + door.y);
        int[] dx = { 0, 2, 0, -2 }, dy = { 2, 0, -2, 0 };
        while (queue.Count > 0)
        {
            int cur = queue.Dequeue();
            if (cur == box.x * 100 + box.y)
                return dist[cur];
            for (int d = 0; d < 4; d++)
            {
                int x = cur / 100 + dx[d], y = cur % 100 + dy[d], key = x * 100 + y;
                if (x < 0 || y < 0 || x > 2 * (map.width - 1) || y > 2 * (map.height - 1) || blocked.Contains(key) || dist.ContainsKey(key))
                    continue;
                dist[key] = dist[cur] + 1;
                queue.Enqueue(key);
            }
        }
        return int.MaxValue;
    }

    private object On(CG_AttackEnd_Msg m)
    {
        ServerBattle b = player.battle;
        if (b == null)
            return Error("没有进行中的战斗");
        int best = ShortestWay(b);
        b.success = m.success;
        b.steps = m.steps;
        b.stars = !m.success ? 0 : m.steps.Count <= best ? 3 : m.steps.Count <= best + 3 ? 2 : 1;
        b.time = Now();
        PlayerReward reward = b.rewards[b.stars];
        player.Add((int)AccountType.GrowGold, reward.gold);
        player.cup += reward.cup;
        ServerPlayer defender = Player(b.defender);
        if (defender != null)
        {
            defender.Add((int)AccountType.GrowGold, -System.Math.Min(reward.gold, defender.Get((int)AccountType.GrowGold)));
            defender.cup = System.Math.Max(0, defender.cup - reward.cup);
        }
        else if (m.success && b.pveLevel > player.pveLevel)
            player.pveLevel = b.pveLevel;
        State.records.Add(b);
        player.battle = null;
        player.battleId = 0;
        GC_AttackResult_Msg msg = new GC_AttackResult_Msg { stars = b.stars, gold = reward.gold, cup = reward.cup, recordId = b.id };
        msg.goods.Add(new ShowItemInfo { itemType = (int)AccountType.GrowGold, itemNum = (int)player.Get((int)AccountType.GrowGold) });
        msg.goods.Add(new ShowItemInfo { itemType = (int)AccountType.Cup, itemNum = player.cup });
        return msg;
    }

    /// <summary>A recorded battle, with the cat where it started, to replay.</summary>
    private object On(CG_Other_Msg m)
    {
        ServerBattle b = State.records.Find(r => r.id == m.id);
        if (b == null)
            return Error("战斗记录不存在");
        return Replay(b, b.steps);
    }

    /// <summary>A battle's map and layout with the cat at the door, and moves to play on it.</summary>
    private static GC_Replay_Msg Replay(ServerBattle b, List<int> steps)
    {
        GC_Replay_Msg msg = new GC_Replay_Msg { id = b.id, mapId = b.mapId, steps = steps, units = new List<UnitsData>(b.units) };
        UnitsData door = b.units.Find(u => u.type == (int)BattleUnit.Door);
        UnitsData cat = new UnitsData();
        cat.Init(door.x, door.y, door.direction, (int)BattleUnit.Cat, 1, 0, 0, 0, 10101, false);
        msg.units.Add(cat);
        return msg;
    }
}
