/// <summary>
/// Holds only the panel name constant "ModelLevelListPanel".
/// </summary>
public static class ModelLevel_Gamelevel
{
    public const string Name = "ModelLevelListPanel";
}
