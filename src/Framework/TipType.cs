/// <summary>
/// Kinds of NewTipView dialog: confirm-and-cancel, or lack of resource.
/// </summary>
public enum TipType
{
    OkAndCancle,
    LackRes,
}
