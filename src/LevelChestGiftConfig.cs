/// <summary>
/// Declares a type with no members, so it carries no data.
/// </summary>
public class LevelChestGiftConfig
{
}
