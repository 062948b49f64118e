/// <summary>Attacking another player's layout.</summary>
public class AttackMode : BaseMode
{
    public static AttackMode instant;
    public static AttackType1 attackType;
}
