/// <summary>A skin of an element: its rarity, how it is got (buyType) and the attributes it adds ("kind_percent|...").</summary>
public class TSkin
{
    public int ID;
    public string elementName;
    public string desc;
    public int rarity;
    public int isShow;
    public int actionType;
    public int level;
    public int buyType;
    public string buyTypePar;
    public string addAttribute;
    public int linkGo;
    public int yesOrNoLink;
    public string prefab;
}
