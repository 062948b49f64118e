/// <summary>Event codes of the Sounds channel: 1 plays music, 3 an effect (the literals beside these).</summary>
public static class SoundsEvent
{
    public const int StopMusic = 2;
    public const int PlaySound = 3;
}
