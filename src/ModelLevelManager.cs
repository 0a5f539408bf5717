using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelLevelManager
{
    const string PHYSICAL = "ModelLevelPhysical";
    const string PHYSICAL_TIME = "ModelLevelPhysicalTime";
    const string PERMANENT_PHYSICAL = "ModelLevelPermanentPhysical";

    static ModelLevelManager _instance;
    public static ModelLevelManager instance
    {
        get
        {
            if (_instance == null) _instance = new ModelLevelManager();
            return _instance;
        }
    }

    public int CurLevelID = -1;
    ModelLevelConfig config;

    public void Initialize()
    {
        FileUtil.loadConfig<ModelLevelConfig>("ModelLevelConfig", ref config);
        // The table names reward items by id and count; the item table gives their names and sprites.
        foreach (ModelLevelShowMessage level in config.levels)
        {
            foreach (List<Item> rewards in level.Star_Reward)
                NameItems(rewards);
            NameItems(level.vipReward);
        }
        ModelLevelCompleteManager.instance.Init();
    }

    static void NameItems(List<Item> items)
    {
        for (int i = 0; i < items.Count; i++)
            items[i] = ItemManager.instance.CloneItem(items[i].itemId, items[i].Count);
    }

    public int getLevelNumber()
    {
        return config.levels.Count;
    }

    public ModelLevelShowMessage getModelLevelShowMessage(int levelId)
    {
        return config.levels[levelId - 1];
    }

    public int lastLevelIndex()
    {
        return ModelLevelCompleteManager.instance.NextChallengeLevel();
    }

    public string GetTypeNmae(int levelType)
    {
        return config.typeNames[levelType];
    }

    public bool isPermanent()
    {
        return PlayerUtils.GetInt(PERMANENT_PHYSICAL, 0) == 1;
    }

    public string getMaxPhysicalNumber()
    {
        return config.maxPhysical.ToString();
    }

    public string getPhysicalNumber()
    {
        return GetPhysical().ToString();
    }

    // Physical points recover one every recoverSeconds from the time saved with the last change.
    int GetPhysical()
    {
        int physical = PlayerUtils.GetInt(PHYSICAL, config.maxPhysical);
        if (physical >= config.maxPhysical) return physical;
        long recovered = GetSecondsSinceSave() / config.recoverSeconds;
        if (recovered > 0)
        {
            physical = (int)Math.Min(config.maxPhysical, physical + recovered);
            PlayerUtils.Save(PHYSICAL, physical);
            PlayerUtils.Save(PHYSICAL_TIME, (GetSavedTicks() + recovered * config.recoverSeconds * TimeSpan.TicksPerSecond).ToString());
        }
        return physical;
    }

    long GetSavedTicks()
    {
        return long.Parse(PlayerUtils.GetString(PHYSICAL_TIME, DateTime.Now.Ticks.ToString()));
    }

    long GetSecondsSinceSave()
    {
        return (DateTime.Now.Ticks - GetSavedTicks()) / TimeSpan.TicksPerSecond;
    }

    public string getRemainTimeForRecoverPhysicalString()
    {
        if (GetPhysical() >= config.maxPhysical) return "";
        long remain = config.recoverSeconds - GetSecondsSinceSave() % config.recoverSeconds;
        return string.Format("{0:D2}:{1:D2}", remain / 60, remain % 60);
    }

    // The current level must be open and the stars got must reach its need; entering spends its
    // stamina (none with permanent stamina), starting the recovery time when it was full.
    public EnterGameResult enterGame()
    {
        ModelLevelShowMessage level = getModelLevelShowMessage(CurLevelID);
        if (CurLevelID > ModelLevelCompleteManager.instance.NextChallengeLevel()) return EnterGameResult.Last_Level_Not_Complete;
        if (ModelLevelCompleteManager.instance.GetAllStarNumber() < level.needStar) return EnterGameResult.Lock_Star;
        if (!isPermanent())
        {
            int physical = GetPhysical();
            if (physical < level.physicalPoint) return EnterGameResult.Lock_Physical;
            if (physical >= config.maxPhysical) PlayerUtils.Save(PHYSICAL_TIME, DateTime.Now.Ticks.ToString());
            PlayerUtils.Save(PHYSICAL, physical - level.physicalPoint);
        }
        return EnterGameResult.Success;
    }

    // The level being played (both forms carry its type).
    public ModelLevelMessage getModelLevelMessage()
    {
        ModelLevelMessage message = new ModelLevelMessage();
        message.levelType = getModelLevelShowMessage(CurLevelID).levelType;
        return message;
    }

    // Outside the level mode (no current level) the message has no level type.
    public ModelLevelGameMessage getModelLevelGameMessage(bool isCurrent)
    {
        ModelLevelGameMessage message = new ModelLevelGameMessage();
        if (CurLevelID > 0) message.levelType = (LevelType)getModelLevelShowMessage(CurLevelID).levelType;
        return message;
    }

    // The card art carries no script here, so the card's script is put on it.
    public GameObject GetCardPrefab()
    {
        GameObject prefab = Resources.Load("UI/ModelLevelUIPrefab/PushCard") as GameObject;
        prefab.AddComponent<PushCardUI>();
        return prefab;
    }

    public GameObject GetRolePropertyEffect()
    {
        return Resources.Load("UI/ModelLevelUIPrefab/RolePropertyEffect") as GameObject;
    }

    // A difficulty offer names the level it lowers; the purchase is kept and announced.
    public void BuyCurLvelDegree(int levelId)
    {
        PlayerUtils.Save("ModelLevelDegree" + levelId, 1);
        GameEventDispatcher.dispatcherEvent("UI_LevelDegreeBuyEvent", new UI_LevelDegreeBuyEvent(levelId));
    }
}
