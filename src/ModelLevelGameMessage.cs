/// <summary>
/// Level type as an enum; it keeps its default value when no current level is set.
/// </summary>
public class ModelLevelGameMessage
{
    public LevelType levelType;
}
