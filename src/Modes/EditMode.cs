/// <summary>Layout editing.</summary>
public class EditMode : BaseMode
{
    public static EditMode instant;
    public static bool alreadyDrag;
}
