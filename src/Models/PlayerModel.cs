using System.Collections.Generic;

/// <summary>The opponent of the current battle and its result.</summary>
public class PlayerModel : Singleton<PlayerModel>
{
    public AttackType Attack_Type;
    public bool IsEat;
    public bool LocalCostStone;
    public int MapLevel;
    public PlayerInfoData PlayerInfo = new PlayerInfoData();
    public int Stars;
    public long AtttackRecordID;
    /// <summary>The battle's map and the layout attacked.</summary>
    public int MapId;
    public List<UnitsData> Layout = new List<UnitsData>();

    public void OnOpponent(GC_Opponent_Msg msg)
    {
        PlayerInfo = new PlayerInfoData { uid = msg.uid, name = msg.name, image = msg.image, rewardList = msg.rewardList };
        MapLevel = msg.mapLevel;
        MapId = msg.mapId;
        Layout = msg.units;
        Singleton<UserModel>.Instance.BattleId = msg.battleId;
    }
}
