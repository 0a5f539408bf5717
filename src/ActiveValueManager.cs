/*
 * Tracks a daily activity score and chest claims, storing everything through PlayerUtils keys.
 * Awake sets the static instance and loads the source and reward config lists, which the other
 * methods scan by id. Each daily value is saved alongside a short-date string. Readers compare
 * that date with today and treat anything older as zero, so nothing is cleared at midnight.
 * AddActivityValue is the write path: it looks up a source's points, raises the score, bumps that
 * source's count for the day, restamps its date, and dispatches an ActiveValueChangeEvent when
 * points were added.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 获得活跃值的类
/// </summary>
public class ActiveValueManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so each newly awakened component overwrites the previous one.
    /// </summary>
    public static ActiveValueManager instance;
    private List<ActiveValueSrcConfig> pSrcConfigs;
    private List<ActiveValueRewardConfig> pRewardConfigs;
    void Awake()
    {
        instance = this;
        initialize();
    }
    private void initialize()
    {
        // Both lists are filled through ref, and the reward entries are parsed right after, so
        // pRewardConfigs must already be non-null by the time the second loadConfig returns.
        FileUtil.loadConfig<List<ActiveValueSrcConfig>>("ActiveValueSrcConfig", ref pSrcConfigs, loadCfgCallback);
        FileUtil.loadConfig<List<ActiveValueRewardConfig>>("ActiveValueRewardConfig", ref pRewardConfigs, loadCfgCallback);
        foreach (ActiveValueRewardConfig config in pRewardConfigs)
            config.ParseData();
    }
    private void loadCfgCallback(string name)
    {
        // A callback for either config name reloads both lists and parses the rewards again.
        if (name == "ActiveValueSrcConfig" || name == "ActiveValueRewardConfig")
        {

            initialize();
        }
    }

    /// <summary>
    /// 活跃值 ，活跃值只有一天有效，
    /// </summary>
    public int ActiveValue
    {
        // Reads as 0 once the stored refresh date is not today, so the daily reset needs no
        // explicit clearing.
        get
        {
            int value;
            DateTime refreshDate = this.RefreshActiveValueTime;
            DateTime now = DateTime.Now;

            // Today only when year, month and day all equal the stored date's.
            if (now.Year == refreshDate.Year &&
                now.Month == refreshDate.Month &&
                now.Day == refreshDate.Day)//说明是当前天的
            {
                value = PlayerUtils.GetInt("ActiveValue");
            }
            else
            {
                value = 0;
            }
            return value;
        }
        // Writing also stamps today's date. A stale value therefore restarts from 0: with 50
        // stored yesterday, adding 11 today reads 0 + 11 and saves 11.
        set
        {
            PlayerUtils.Save("ActiveValue", value);
            this.RefreshActiveValueTime = System.DateTime.Now;
        }
    }
    /// <summary>
    /// 刷新活跃值的日期
    /// </summary>
    private DateTime RefreshActiveValueTime
    {
        get
        {
            // With nothing saved, the default is the date of DateTime.MinValue, which is never
            // today. The string is written and parsed in the current culture's short date format,
            // so the time of day is dropped.
            string time = PlayerUtils.GetString("RefreshActiveValueTime",DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(time);
        }
        set
        {
            PlayerUtils.Save("RefreshActiveValueTime", value.ToShortDateString());
        }
    }
    /// <summary>
    /// 设置这个宝箱已经领取
    /// </summary>
    public void SetChestStatus(int chestId)
    {
        // The claim key carries no date, so a chest claimed once stays claimed on later days even
        // though the score resets.
        PlayerUtils.Save("AvaiableChestId__" + chestId, 1);
    }
    /// <summary>
    /// 是否已经获得过这个chestId
    /// </summary>
    /// <param name="chestId"></param>
    /// <returns></returns>
    public bool HasGotChest(int chestId)
    {
        int status = PlayerUtils.GetInt("AvaiableChestId__" + chestId, 0);
        return status > 0;
    }

    /// <summary>
    /// 获得所有 活跃值包含的来源
    /// </summary>
    /// <returns></returns>
    public List<ActiveValueSrcConfig> GetPtSources()
    {
        // Returns the loaded list itself rather than a copy, so callers share and can edit the
        // config.
        return this.pSrcConfigs;
    }
    /// <summary>
    /// 获得活跃值里面包含的所有奖励
    /// </summary>
    /// <returns></returns>
    public List<ActiveValueRewardConfig> GetPtRewards()
    {
        return this.pRewardConfigs;
    }
    /// <summary>
    /// 根据宝箱Id，获取其对应的 配置文件
    /// </summary>
    /// <param name="chestId"></param>
    /// <returns></returns>
    public ActiveValueRewardConfig GetPtRewradConfig(int chestId)
    {
        // Returns the first config whose RewardId matches, or null when none does.
        foreach (ActiveValueRewardConfig config in this.pRewardConfigs)
        {
            if (config.RewardId == chestId)
                return config;
        }
        return null;
    }
    /// <summary>
    /// 获取当前所有的可用宝箱
    /// </summary>
    /// <returns></returns>
    public List<int> GetAvailableChestIds()
    {
        List<int> availableIds = new List<int>();
        foreach (ActiveValueRewardConfig config in this.pRewardConfigs)
        {
            // For example, with chests needing 100 and 200 and a score of 150, only the first
            // chest's id is returned, and only if it has not been claimed.
            if (this.ActiveValue >= config.NeedValue && !this.HasGotChest(config.RewardId))//可用的宝箱
                availableIds.Add(config.RewardId);
        }
        return availableIds;
    }
    /// <summary>
    /// 获得活跃值的应用
    /// </summary>
    public void AddActivityValue(ActiveValueSrcID srcId)
    {
        // Stays 0 when no source config matches. The count and date are still updated below, but
        // no event is sent.
        int sValue = 0;
        foreach (ActiveValueSrcConfig config in this.pSrcConfigs)//根据配置表查找活跃值的活跃值
        {
            if (config.SourceID == (int)srcId)
            {
                sValue = config.SourceValue;
                break;
            }
        }
        this.ActiveValue += sValue;
        // This must run before setSrcRefreshTime. getCompleteCount still sees the old date here,
        // so a count left over from yesterday reads 0 and becomes 1; stamping the date first would
        // add to yesterday's count.
        this.setCompleteCount(srcId);
        this.setSrcRefreshTime((int)srcId, DateTime.Now);//直接设置为当前的时间
        if (sValue > 0)//说明已经增长，发出事件
        {
            ActiveValueChangeEvent evt = new ActiveValueChangeEvent((int)srcId, sValue);
            GameEventDispatcher.dispatcherEvent(null, evt);
        }
    }
    /// <summary>
    /// 是否是今天第一次进入
    /// </summary>
    public bool IsFirstEnterToday()
    {
        DateTime lastDate = this.LastEnterDate;
        DateTime now = DateTime.Now;

        // Same date check as ActiveValue; it only reads LastEnterDate, and the
        // caller must set it to mark today.
        if (now.Year == lastDate.Year &&
            now.Month == lastDate.Month &&
            now.Day == lastDate.Day)//说明是当前天的
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 最后登录的日期
    /// </summary>
    public DateTime LastEnterDate
    {
        get
        {
            string time = PlayerUtils.GetString("LastEnterDate", DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(time);
        }
        set
        {
            PlayerUtils.Save("LastEnterDate", value.ToShortDateString());
        }
    }

    /// <summary>
    /// 增加活跃值来源的完成次数并存储
    /// </summary>
    /// <param name="srcId"></param>
    private void setCompleteCount(ActiveValueSrcID srcId)
    {
        int complete = this.getCompleteCount(srcId);
        complete++;
        // The key is built from the enum member's name, not its number, unlike the date key in
        // setSrcRefreshTime.
        PlayerUtils.Save("ActiveValueCompleteSrc__" + srcId, complete);
    }
    /// <summary>
    /// 获得  活跃值来源的完成次数
    /// </summary>
    /// <param name="srcId"></param>
    /// <returns></returns>
    private int getCompleteCount(ActiveValueSrcID srcId)
    {
        int complete;
        DateTime refreshTime = this.getSrcRefreshTime((int)srcId);
        DateTime now = DateTime.Now;
        if (now.Year == refreshTime.Year && now.Month == refreshTime.Month && now.Day == refreshTime.Day)//说明是今天
            complete = PlayerUtils.GetInt("ActiveValueCompleteSrc__" + srcId, 0);
        else
            complete = 0;
        return complete;
    }
    /// <summary>
    /// 判断某种类型的活跃是否已经完成
    /// </summary>
    /// <param name="srcId"></param>
    /// <returns></returns>
    public bool IsCompleteActivity(ActiveValueSrcID srcId)
    {
        bool isComplete = false;
        // -1 marks that no config matched, which returns false. A config whose AvailableCount is 0
        // reads as complete at once, and one with a limit of 3 reads as complete after the third
        // AddActivityValue that day.
        int availableCount = -1;
        int completeCount = this.getCompleteCount(srcId);
        foreach (ActiveValueSrcConfig config in this.pSrcConfigs)
        {
            if (config.SourceID == (int)srcId)
            {
                availableCount = config.AvailableCount;
                break;
            }
        }
        if (availableCount != -1)
            isComplete = completeCount >= availableCount;//如果可领取的次数已经完成
        return isComplete;
    }
    /// <summary>
    /// SrcId和ID一致，但是ID是整数
    /// </summary>
    /// <param name="srcId"></param>
    /// <returns></returns>
    public bool IsCompleteActivity(int srcId)
    {
        // Casts without a range check; an id with no matching config returns false.
        return IsCompleteActivity((ActiveValueSrcID)srcId);
    }

    /// <summary>
    /// 设置活跃值的刷新时间
    /// </summary>
    /// <param name="refreshTime"></param>
    private void setSrcRefreshTime(int srcId, DateTime refreshTime)
    {
        PlayerUtils.Save("RefreshActOfSrc_" + srcId, refreshTime.ToShortDateString());
    }
    /// <summary>
    /// 获得活跃值的刷新时间
    /// </summary>
    private DateTime getSrcRefreshTime(int srcId)
    {
        string time = PlayerUtils.GetString("RefreshActOfSrc_" + srcId, DateTime.MinValue.ToShortDateString());
        return DateTime.Parse(time);
    }
    public bool IsFirstSelectLevel
    {
        get
        {
            return PlayerUtils.GetInt("IsFirstSelectLevel") == 0;
        }
        set
        {
            // The assigned value is ignored. Any assignment, even false, stores 1, and the getter
            // returns false from then on.
            PlayerUtils.Save("IsFirstSelectLevel", 1);
        }
    }
    [ContextMenu("创建活跃值配置文件")]
    public void CreateActiveCfg()
    {
        List<ActiveValueSrcConfig> srcConfigs = new List<ActiveValueSrcConfig>();
        // Creates six sources with ids 1 to 6, worth 11 to 16 points each; AvailableCount is left
        // at 0.
        for (int i = 0; i < 6; i++)
        {
            ActiveValueSrcConfig sConfig = new ActiveValueSrcConfig();
            sConfig.SourceID = i + 1;
            sConfig.SourceDescription = "活跃值来源描述";
            sConfig.SourceValue = 11 + i;
            srcConfigs.Add(sConfig);
        }
        FileUtil.writeConfigToFile<List<ActiveValueSrcConfig>>("ActiveValueSrcConfig", srcConfigs);

        List<ActiveValueRewardConfig> rewardConfigs = new List<ActiveValueRewardConfig>();
        // Creates four chests with ids 1 to 4, needing 100, 200, 300 and 400 points, all sharing
        // the same reward string.
        for (int i = 0; i < 4; i++)
        {
            ActiveValueRewardConfig rConfig = new ActiveValueRewardConfig();
            rConfig.RewardId = i + 1;
            rConfig.NeedValue = (i + 1) * 100;
            rConfig.Rewards = "1_10,2_100";
            rewardConfigs.Add(rConfig);
        }
        FileUtil.writeConfigToFile<List<ActiveValueRewardConfig>>("ActiveValueRewardConfig", rewardConfigs);
    }
    [ContextMenu("添加活跃值")]
    public void TestActive()
    {
        // Goes through the setter, so it also stamps today's date.
        this.ActiveValue += 100;
    }
}
/// <summary>
/// The values 1 to 6 are the SourceID numbers that the source configs are matched against.
/// </summary>
public enum ActiveValueSrcID
{
    每日首次登录 = 1,
    成功签到一次 = 2,
    参与打怪兽活动一次 = 3,
    每进行一次升级 = 4,
    每进行一局游戏=5,
    每消费一次钻石=6,
}
