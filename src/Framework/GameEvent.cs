/// <summary>
/// Keys under which EventDispatcher stores and finds its listeners.
/// </summary>
public enum GameEvent
{
    Game_Account_Update,
}
