/// <summary>An event and its data, as EventDispatcher hands it to the listeners.</summary>
public class BaseEvent
{
    public GameEvent type;
    public object data;

    public BaseEvent(GameEvent type, object data = null)
    {
        this.type = type;
        this.data = data;
    }
}
