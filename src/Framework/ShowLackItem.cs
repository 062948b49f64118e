/// <summary>Resource types a lack tip can show besides the goods types.</summary>
public enum ShowLackItem
{
    Dimand = 3,
}
