/// <summary>
/// Targets for DataManager.TransformMode, such as ToNormalAttackMode from BattleInterface.
/// </summary>
public enum TransformModeType
{
    ToHomeMode,
    ToEditMode,
    ToCultivateEditMode,
    ToCheckMode,
    ToMapEditMode,
    ToWatchResulut,
    ToNormalAttackMode,
    ToReplayMode,
}
