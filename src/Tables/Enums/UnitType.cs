/// <summary>Element categories.</summary>
public enum UnitType
{
    None = 0,
    /// <summary>
    /// ElementModel.Recalculate sums only GoldCreator, StoneCreator and Totem; others add nothing.
    /// </summary>
    GoldCreator = 1,
    StoneCreator = 2,
    Totem = 3,
    Guard = 4,
    Door = 5,
    Box = 6,
}
