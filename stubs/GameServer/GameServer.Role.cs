// Stand-in for the game's server: the player's role and the loading sequence.
using System.Collections.Generic;

public partial class GameServer
{
    private GC_Role_Msg RoleMsg()
    {
        GC_Role_Msg msg = new GC_Role_Msg
        {
            uid = player.uid,
            name = player.name,
            image = player.image,
            cup = player.cup,
            mapId = player.mapId,
            mapLevel = player.mapLevel,
            doubleCard = player.doubleCard,
            yellowEndTime = player.yellowEndTime,
            violetEndTime = player.violetEndTime,
            enableLayout = player.enableLayout,
            needForceLayout = player.needForceLayout,
            battleId = player.battleId,
            guildId = player.guildId,
            skins = new List<int>(player.skins),
            layouts = player.layouts.ConvertAll(CopyLayout),
            serverTime = Now(),
            ad = AdInfo(),
            firstRecharge = player.firstRecharge,
            boughtPacks = new List<int>(player.boughtPacks),
        };
        foreach (KeyValuePair<string, long> g in player.goods)
            msg.goods.Add(new ShowItemInfo { itemType = int.Parse(g.Key), itemNum = (int)g.Value });
        foreach (ServerElement e in player.elements)
            msg.elements.Add(new ElementInfo { id = (int)e.onlyId, code = e.code, level = e.level, useSkin = e.useSkin, upgradeEnd = e.upgradeEnd, isVision = e.isVision });
        return msg;
    }

    private static DefenseLayout CopyLayout(DefenseLayout l)
    {
        return new DefenseLayout { pos = l.pos, mapId = l.mapId, units = l.units.ConvertAll(u => u.Clone()), solution = new List<int>(l.solution) };
    }

    private GC_Ad_Info_Msg AdInfo()
    {
        return new GC_Ad_Info_Msg { adCount = player.adCount, adCar = player.adCar, adLuck = player.adLuck, freeCar = player.freeCar, freeLuck = player.freeLuck, adAward = player.adAward };
    }

    /// <summary>The role and the defences since the last login; a first entry takes the name, head and country it brings.</summary>
    private object On(CG_LoadingRole_Msg m)
    {
        if (string.IsNullOrEmpty(player.name))
            player.name = m.name ?? "";
        if (string.IsNullOrEmpty(player.image))
            player.image = m.image ?? "";
        if (string.IsNullOrEmpty(player.country))
            player.country = m.countryCode ?? "";
        GC_Role_Msg msg = RoleMsg();
        msg.beAttacked = State.records.FindAll(r => r.defender == player.uid && r.time > player.lastLogin).ConvertAll(r => Log(r, true, player));
        player.lastLogin = Now();
        return msg;
    }
}
