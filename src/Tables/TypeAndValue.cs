/// <summary>One goods of an item string "type_id_value".</summary>
public class TypeAndValue
{
    public int type;
    public int id;
    public int value;
}
