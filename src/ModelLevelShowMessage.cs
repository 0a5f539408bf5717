using System.Collections.Generic;

/// <summary>
/// One level of the level table, as the level detail panel shows it; the stars are the level's record.
/// </summary>
public class ModelLevelShowMessage
{
    public int id;
    public string levelName;
    public int levelType;
    public string iconSprite;
    public string target;
    public List<List<Item>> Star_Reward;
    public List<string> probablyRewardSpriteName;
    public string showVIPLevel;
    public List<Item> vipReward;
    public int physicalPoint;
    public int needStar;
    public List<PushMessage> pushMessages;

    public int starNumber
    {
        get { return ModelLevelCompleteManager.instance.GetStarNum(id); }
    }
}
