/// <summary>How a draw or a double is paid: with the item, with a free use, or by watching an ad.</summary>
public enum UseType
{
    normal = 0,
    free = 1,
    ads = 2,
}
