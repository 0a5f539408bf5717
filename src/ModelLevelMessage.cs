/// <summary>
/// Carries the current level's type as the raw int from the table.
/// </summary>
public class ModelLevelMessage
{
    public int levelType;
}
