using System;

public static class BattleInterface
{
    public static void NormalSearchOpponet()
    {
        throw new NotImplementedException("#11");
    }
}
