/// <summary>The current mode; changing it leaves the old one and enters the new one.</summary>
public class ModeManager
{
    public static ModeManager instant = new ModeManager();

    public BaseMode currentMode;

    public void ChangeMode(BaseMode next)
    {
        if (currentMode != null)
            currentMode.Exit();
        currentMode = next;
        next.Enter();
    }
}
