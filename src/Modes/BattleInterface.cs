/// <summary>
/// Starts a normal match: sets the attack types to match and PVP, requests an opponent through
/// NetMsgControl, then switches to normal attack mode.
/// </summary>
public static class BattleInterface
{
    /// <summary>Looks for an opponent and attacks its layout.</summary>
    public static void NormalSearchOpponet()
    {
        Singleton<PlayerModel>.Instance.Attack_Type = AttackType.Match;
        AttackMode.attackType = AttackType1.PVP;
        Singleton<NetMsgControl>.Instance.RequestSearchOpponent((int)AttackType.Match, 0, () => DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode));
    }
}
