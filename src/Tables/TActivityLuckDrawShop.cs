/// <summary>A fish shop row: what it gives ("type_id_amount"; with conver above 0, that share of the goods type's store), its order, and its price in small or big fish (priceType 12 or 13).</summary>
public class TActivityLuckDrawShop
{
    public int ID;
    public int sort;
    public string goods;
    public int priceType;
    public int price;
    public float conver;
}
