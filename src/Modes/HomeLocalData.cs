/// <summary>What the home keeps on the device.</summary>
public class HomeLocalData
{
    public int LocalEnabledEditNum;
}
