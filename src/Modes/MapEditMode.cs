/// <summary>The level-up layout and the map change.</summary>
public class MapEditMode : BaseMode
{
    public static MapEditMode instant;
}
