/// <summary>A fish shop row: what it gives ("type_id_amount", or "type_id_share%" of a store), and its price in small or big fish.</summary>
public class TActivityLuckDrawShop
{
    public int ID;
    public int sort;
    public string goods;
    public int priceType;
    public int price;
}
