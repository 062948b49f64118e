/// <summary>An element (building, guard, item or map piece): its name, type, action type and the map level it opens at and its UnitType; component is the unit class the battle gives it.</summary>
public class TElement
{
    public int ID;
    public string elementName;
    public string desc;
    public int elementType;
    public int actionType;
    public int openArenaLv;
    public int unitType;
    public string component;
}
