/// <summary>
/// Result modes; Search, the only member, has the value 0.
/// </summary>
public enum ResultMode
{
    Search,
}
