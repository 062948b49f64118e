/// <summary>
/// A select group laid out by a UITable instead of a UIGrid.
/// </summary>
public class UISelectTableGroup<T> : UISelectGridGroup<T> where T : ASelectItemBase, new()
{
}
