using System;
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
        ModelLevelCompleteManager.instance.Init();
    }

    public int getLevelNumber()
    {
        return config.levelNumber;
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

    public EnterGameResult enterGame()
    {
        throw new NotImplementedException();
    }

    public ModelLevelMessage getModelLevelMessage()
    {
        throw new NotImplementedException();
    }

    public ModelLevelGameMessage getModelLevelGameMessage(bool isCurrent)
    {
        throw new NotImplementedException();
    }

    public GameObject GetCardPrefab()
    {
        throw new NotImplementedException();
    }

    public GameObject GetRolePropertyEffect()
    {
        throw new NotImplementedException();
    }

    public void BuyCurLvelDegree(int degree)
    {
        throw new NotImplementedException();
    }
}
