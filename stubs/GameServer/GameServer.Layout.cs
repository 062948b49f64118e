// Stand-in for the game's server: defence layouts. A layout is kept in its slot (1 to 3) once it
// passes the rules: its door and box, no more guards than the map level allows (setting 31), and
// only the player's own guards, a vision guard changed to another kind. A map change is paid in
// diamonds (constant 14) when its layout is saved; the forced layout pays its reward (constant 73).
using System.Collections.Generic;

public partial class GameServer
{
    private static string Const(int id)
    {
        return System.Array.Find(Table<TCommonConstantHoriz>(), c => c.ID == id).value;
    }

    private static int GuardLimit(int mapLevel)
    {
        TSelfNumberSetting row = System.Array.Find(Table<TSelfNumberSetting>(), r => r.type == 31 && r.count == mapLevel);
        return row == null ? 0 : int.Parse(row.consume);
    }

    /// <summary>Why a layout cannot be kept, or null.</summary>
    private string Check(DefenseLayout l, int mapLevel)
    {
        if (l.pos < 1 || l.pos > 3)
            return "布局位置错误";
        if (!l.units.Exists(u => u.type == (int)BattleUnit.Door) || !l.units.Exists(u => u.type == (int)BattleUnit.Box))
            return "布局缺少门或宝箱";
        if (l.units.FindAll(u => u.type > 200 && u.type < 300).Count > GuardLimit(mapLevel))
            return "上阵守卫已达上限";
        foreach (UnitsData u in l.units)
        {
            if (u.onlyId == 0)
                continue;
            ServerElement e = player.elements.Find(x => x.onlyId == u.onlyId);
            if (e == null)
                return "守卫不存在";
            if (e.code != u.type && !e.isVision)
                return "只有幻像精灵才能进行守卫更换";
        }
        return null;
    }

    /// <summary>Keeps a copy of the layout in its slot; a guard has its element's level there, and a vision guard takes the kind it has there.</summary>
    private void Store(DefenseLayout l)
    {
        foreach (UnitsData u in l.units)
        {
            if (u.onlyId == 0)
                continue;
            ServerElement e = player.elements.Find(x => x.onlyId == u.onlyId);
            u.level = e.level;
            if (e.code != u.type)
            {
                e.code = u.type;
                e.useSkin = u.useSkin;
            }
        }
        player.layouts.RemoveAll(x => x.pos == l.pos);
        player.layouts.Add(CopyLayout(l));
    }

    /// <summary>The player moves to a map: three empty slots on it, the first enabled.</summary>
    private void NewMap(int mapId)
    {
        player.mapId = mapId;
        player.pendingMap = 0;
        player.layouts = new List<DefenseLayout>();
        for (int pos = 1; pos <= 3; pos++)
            player.layouts.Add(new DefenseLayout { pos = pos, mapId = mapId });
        player.enableLayout = 1;
    }

    /// <summary>The role after a save; a forced layout's reward goes with it.</summary>
    private GC_Role_Msg Saved()
    {
        List<NetRewardItem> rewards = new List<NetRewardItem>();
        if (player.needForceLayout)
        {
            player.needForceLayout = false;
            string[] r = Const(73).Split('_');
            player.Add(int.Parse(r[0]), int.Parse(r[2]));
            rewards.Add(new NetRewardItem { itemType = int.Parse(r[0]), itemNum = int.Parse(r[2]) });
        }
        GC_Role_Msg msg = RoleMsg();
        msg.rewardList = rewards;
        return msg;
    }

    private object On(CG_SaveMap_Msg m)
    {
        DefenseLayout l = m.layout;
        int cost = int.Parse(Const(14));
        string error = Check(l, player.mapLevel);
        if (error == null && l.mapId != player.mapId)
            error = l.mapId != player.pendingMap ? "地图错误" : player.Get((int)AccountType.Diamond) < cost ? "钻石不足" : null;
        if (error != null)
            return Error(error);
        if (l.mapId != player.mapId)
        {
            player.Add((int)AccountType.Diamond, -cost);
            NewMap(l.mapId);
        }
        Store(l);
        return Saved();
    }

    /// <summary>The map advance: the cups of the next level (setting 20) and its layout in slot 1.</summary>
    private object On(CG_FinishAdvanceMap_Msg m)
    {
        TSelfNumberSetting next = System.Array.Find(Table<TSelfNumberSetting>(), r => r.type == 20 && r.count == player.mapLevel + 1);
        string error = next == null ? "已是最高等级" : player.cup < int.Parse(next.consume) ? "奖杯不足" : Check(m.layout, player.mapLevel + 1);
        if (error != null)
            return Error(error);
        player.mapLevel++;
        NewMap(m.layout.mapId);
        m.layout.pos = 1;
        Store(m.layout);
        return Saved();
    }

    private object On(CG_EnableLayout_Msg m)
    {
        DefenseLayout l = player.layouts.Find(x => x.pos == m.pos);
        if (l == null || l.units.Count == 0)
            return Error("该布局尚未保存");
        player.enableLayout = m.pos;
        return RoleMsg();
    }

    /// <summary>
    /// A random layout on a map: the door and box in the middle of the bottom and top rows, and the
    /// player's guards of the kinds codes, as many as the map level allows, on free squares between.
    /// </summary>
    private DefenseLayout RandomLayout(int mapId, int pos, List<int> codes)
    {
        TMap map = System.Array.Find(Table<TMap>(), t => t.ID == mapId);
        DefenseLayout l = new DefenseLayout { pos = pos, mapId = mapId };
        int mid = 2 * (map.width / 2);
        l.units.Add(Piece((int)BattleUnit.Door, mid, 0, (int)WorldDiretion.up, 0, 40201));
        l.units.Add(Piece((int)BattleUnit.Box, mid, 2 * (map.height - 1), (int)WorldDiretion.down, 0, 40101));
        HashSet<int> walls = Walls(map);
        List<int> free = new List<int>();
        for (int x = 0; x < 2 * map.width; x += 2)
            for (int y = 2; y < 2 * (map.height - 1); y += 2)
                if (!walls.Contains(x * 100 + y))
                    free.Add(x * 100 + y);
        int limit = GuardLimit(player.mapLevel);
        foreach (ServerElement e in player.elements)
        {
            if (e.code <= 200 || e.code >= 300 || e.level <= 0 || !codes.Contains(e.code) || l.units.Count - 2 >= limit || free.Count == 0)
                continue;
            int square = free[random.Next(free.Count)];
            free.Remove(square);
            UnitsData u = Piece(e.code, square / 100, square % 100, random.Next(4), e.onlyId, e.useSkin);
            u.level = e.level;
            l.units.Add(u);
        }
        return l;
    }

    private static UnitsData Piece(int type, int x, int y, int direction, long onlyId, int skin)
    {
        UnitsData u = new UnitsData();
        u.Init(x, y, direction, type, 1, 0, 0, onlyId, skin, false);
        return u;
    }

    /// <summary>A random layout of all the player's guards in slot pos, enabled.</summary>
    private object On(CG_OnekeyLayout_Msg m)
    {
        if (m.pos < 1 || m.pos > 3)
            return Error("布局位置错误");
        Store(RandomLayout(player.mapId, m.pos, player.elements.ConvertAll(e => e.code)));
        player.enableLayout = m.pos;
        return RoleMsg();
    }

    /// <summary>A random layout of the guards ids; map 0 is the map being changed to, or the current one.</summary>
    private object On(CG_GetOneKeyLayout_Msg m)
    {
        int mapId = m.mapId != 0 ? m.mapId : player.pendingMap != 0 ? player.pendingMap : player.mapId;
        return RandomLayout(mapId, 1, m.ids);
    }

    /// <summary>The next map after the player's (the first after the last); it is paid for when its layout is saved.</summary>
    private object On(CG_ChangeMap_Msg m)
    {
        if (player.Get((int)AccountType.Diamond) < int.Parse(Const(14)))
            return Error("钻石不足");
        TMap[] maps = Table<TMap>();
        int i = System.Array.FindIndex(maps, t => t.ID == player.mapId);
        player.pendingMap = maps[(i + 1) % maps.Length].ID;
        return new DefenseLayout { mapId = player.pendingMap };
    }

    private object On(CG_Report_Msg m)
    {
        State.reports.Add(m);
        return m;
    }
}
