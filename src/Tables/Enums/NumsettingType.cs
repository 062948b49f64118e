/// <summary>
/// Number-setting kinds, numbered explicitly from 1 rather than 0.
/// </summary>
public enum NumsettingType
{
    MapCostAndLevel = 1,
    SolutionConsumeAndLevel = 2,
}
