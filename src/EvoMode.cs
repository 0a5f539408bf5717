/// <summary>
/// Modes an evolution can run in: normal or advanced.
/// </summary>
public enum EvoMode
{
    Normal,
    Advanced,
}
