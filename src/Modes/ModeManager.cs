/// <summary>The current mode.</summary>
public class ModeManager
{
    public static ModeManager instant = new ModeManager();

    public BaseMode currentMode;
}
