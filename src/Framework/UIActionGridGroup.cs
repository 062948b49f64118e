/// <summary>
/// A grid group whose items act on their own clicks (reward rows, daily top-up tiers, lottery boxes).
/// </summary>
public class UIActionGridGroup<T> : UIGridGroup<T> where T : AItemBase, new()
{
}
