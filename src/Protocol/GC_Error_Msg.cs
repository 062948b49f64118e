/// <summary>The answer to a refused request: its message is shown to the player.</summary>
public class GC_Error_Msg
{
    public int code;
    public string message;
}
