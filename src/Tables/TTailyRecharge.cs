/// <summary>A daily top-up tier: its price, reward and store id.</summary>
public class TTailyRecharge
{
    public int ID;
    public int price;
    public string reward;
    public string googlepay;
}
