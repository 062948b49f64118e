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
}
