using System.Collections.Generic;

/// <summary>
/// What the level detail panel shows for one level.
/// </summary>
public class ModelLevelShowMessage
{
    public int id;
    public string levelName;
    public int levelType;
    public string iconSprite;
    public string target;
    public int starNumber;
    public List<List<Item>> Star_Reward;
    public List<string> probablyRewardSpriteName;
    public string showVIPLevel;
    public List<Item> vipReward;
    public int physicalPoint;
}
