/// <summary>Proving a layout by steering the cat to the box.</summary>
public class CheckMode : BaseMode
{
    public static bool IsChange;
}
