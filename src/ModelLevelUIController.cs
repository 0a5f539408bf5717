/// <summary>
/// Static holder of a LevelModelInterface; it stays null until assigned.
/// </summary>
public static class ModelLevelUIController
{
    public static LevelModelInterface ModelLevelImpl;
}
