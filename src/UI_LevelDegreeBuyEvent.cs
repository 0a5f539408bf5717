/// <summary>
/// A game event carrying a level id, named UI_LevelDegreeBuyEvent.
/// </summary>
public class UI_LevelDegreeBuyEvent : GameEvent
{
    public int levelId;

    public UI_LevelDegreeBuyEvent(int levelId)
        : base("UI_LevelDegreeBuyEvent")
    {
        this.levelId = levelId;
    }
}
