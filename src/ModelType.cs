/// <summary>
/// Three model kinds: NONE is 0, UI is 1 and RoadModel is 2.
/// </summary>
public enum ModelType
{
    NONE,
    UI,
    RoadModel,
}
