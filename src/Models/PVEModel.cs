/// <summary>The PVE campaign: the current type and level, and the last win.</summary>
public class PVEModel : Singleton<PVEModel>
{
    public int Type;
    public int Level;
    public PVEWin win = new PVEWin();
    public PVEInfo Info = new PVEInfo();
}
