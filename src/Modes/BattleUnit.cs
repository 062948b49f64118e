/// <summary>The unit types a battle looks for: the cat, the box it must reach and the door it starts from.</summary>
public enum BattleUnit
{
    Cat = 101,
    Box = 401,
    Door = 402,
}
