/*
 * Reward chest entry: its id, the active value it needs, and a reward string that ParseData turns
 * into Items, parsed again on every GetParticipateRewards call.
 */
using System.Collections.Generic;

public class ActiveValueRewardConfig
{
    public int RewardId;
    public int NeedValue;
    public string Rewards;

    private List<Item> rewardsList;

    public void ParseData()
    {
        rewardsList = ConfigAnalyse.ChangeStringToItems(this.Rewards);
    }
    /// <summary>
    /// 获得道具
    /// </summary>
    /// <returns></returns>
    public List<Item> GetParticipateRewards()
    {
        this.ParseData();//load的时候且奖励时才进行转换
        return rewardsList;
    }
}
