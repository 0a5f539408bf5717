/// <summary>
/// Base event holding a name, which GameEventDispatcher uses when no event name is passed.
/// </summary>
public class GameEvent
{
    public string name;

    public GameEvent(string name)
    {
        this.name = name;
    }
}
