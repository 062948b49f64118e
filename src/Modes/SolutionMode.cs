/// <summary>Playing a layout's saved solution.</summary>
public class SolutionMode : BaseMode
{
    public static SolutionMode instant;

    public bool isEnter;
    public bool isPause;
    public bool pause;
    public SolutionModeState targetState;
    public CommandQueue commad = new CommandQueue();
}
