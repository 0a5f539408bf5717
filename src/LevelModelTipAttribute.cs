/// <summary>
/// Declares a type with no members, so it holds no data.
/// </summary>
public class LevelModelTipAttribute
{
}
