/// <summary>The share event: State 0 not shared yet; activeID picks its picture and reward.</summary>
public class ShareModel : Singleton<ShareModel>
{
    public int State;
    public int activeID;
    public int value;

    public void Update(GC_Share_Msg msg)
    {
        State = msg.state;
        activeID = msg.activeID;
        value = msg.value;
    }
}
