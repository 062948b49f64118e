/// <summary>A pack of the treasure shop; buyType 4 is the ad pack, contain its goods "type_id_amount".</summary>
public class TTreasure
{
    public int ID;
    public int buyType;
    public string name;
    public string desc;
    public int discount;
    public string picturePreset;
    public string contain;
    public int buyTypePar;
    public int sort;
    public string iospay;
    public string googlepay;
    public string rechargeHints;
}
