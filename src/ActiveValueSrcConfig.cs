/// <summary>
/// Config for one source: id, description, points per completion, daily completion limit.
/// </summary>
public class ActiveValueSrcConfig
{
    public int SourceID;
    public string SourceDescription;
    public int SourceValue;
    public int AvailableCount;
}
