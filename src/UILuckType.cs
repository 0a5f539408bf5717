/// <summary>
/// An enum of luck types with a single value, Normal.
/// </summary>
public enum UILuckType
{
    Normal,
}
