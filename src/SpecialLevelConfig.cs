/// <summary>
/// Plain data record holding one special level's configuration fields.
/// </summary>
public class SpecialLevelConfig
{
    public int id;
    public int openLevelId;
    public int pageType;
    public bool isRandom;

    public SpecialLevelConfig()
    { }
}
