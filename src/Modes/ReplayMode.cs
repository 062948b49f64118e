/// <summary>Playing a recorded battle.</summary>
public class ReplayMode : BaseMode
{
    public static bool createBold;
    public static bool catEat;
}
