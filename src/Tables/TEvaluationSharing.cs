/// <summary>A share event and its reward ("type_skinId").</summary>
public class TEvaluationSharing
{
    public int ID;
    public string reward;
}
