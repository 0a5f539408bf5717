/// <summary>
/// Parses one "_"-separated page entry into four ints: "3_1_5_50" gives pageId 3, pageType 1,
/// showCount 5 and showPercentage 50. Fewer than four parts, or a part that is not a number,
/// throws.
/// </summary>
public class PushShowPage
{
    public int pageId;
    public int pageType;
    public int showCount;
    public int showPercentage;

    // One page entry of the server list: "pageId_pageType_showCount_showPercentage".
    public PushShowPage(string info)
    {
        string[] parts = info.Split('_');
        pageId = int.Parse(parts[0]);
        pageType = int.Parse(parts[1]);
        showCount = int.Parse(parts[2]);
        showPercentage = int.Parse(parts[3]);
    }
}
