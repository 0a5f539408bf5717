/*
 * Holds per-pet state and derived stats: the persisted age, experience, boat flag and evolution
 * level, plus level and upgrade progress kept through the pet item and saved storage.
 * Comma-separated config strings are indexed by level or evolution level minus one to find level
 * records, prices and targets. Spending currency advances an upgrade counter that raises Level
 * when it reaches the current level's requirement. Paid evolutions go through PayTools; on success
 * they raise m_EvoLevel, reset the counter, dispatch PetUpgradeChangeEventTag and save.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class PetAttribute 
{
    public PetConfig m_Config;
    public PetBuff m_PetBuff;
    public PetSkill m_PetSkill;
    /// <summary>
    /// Level is not stored here. Reads and writes go through the pet's item in PetManager and
    /// ItemManager.
    /// </summary>
    public int Level
    {
        get
        {
            return PetManager.SharedPetManager().GetPetItem(m_Config.m_PetId).Level;
        }
        set
        {
            ItemManager.instance.UpgradeItemTo(PetManager.SharedPetManager().GetPetItem(m_Config.m_PetId).itemId, value);
        }
    }
    public int[] levelIds;
    public int m_Age = 0;
    public int m_EvoLevel;
    public int m_Exp;
    public bool m_IsOnBoat;
    public PetAttribute(PetConfig config)
    {
        m_Config = config;
        m_PetBuff = PetManager.SharedPetManager().GetPetBuff(config.m_PetId);
        m_PetSkill = PetManager.SharedPetManager().GetPetSkill(config.m_PetId);
        m_Exp = PlayerUtils.GetInt("PetAttribute.m_Exp" + config.m_PetId, 0);
        m_Age = PlayerUtils.GetInt("PetAttribute.m_Age" + config.m_PetId, 0);
        m_IsOnBoat = PlayerUtils.GetInt("PetAttribute.m_IsOnBoat" + config.m_PetId, 0) == 1;		
		// Evolution level defaults to 1, which keeps every m_EvoLevel - 1 index at 0 or above for
		// a new pet.
		m_EvoLevel = PlayerUtils.GetInt ("PetAttribute.m_EvoLevel" + config.m_PetId, 1);      

    }
    
    public float GetBuffBonus(int evoLevel)
    {
        // The bonus is linear in evolution level: with an initial bonus of 0.1, an increment of
        // 0.05 and level 3, the result is 0.1 + 2 × 0.05 = 0.2.
        return m_PetBuff.m_InitBonus + (evoLevel - 1) * m_PetBuff.m_BonusIncrement;
    }
    
    public string GetBuffDescription()
    {
        return m_PetBuff.m_Description;
    }
    
    public float GetSkillCD(int petlevel = -1)
    {
        // -1 means the current Level. The level record's cdBuff is then subtracted from the
        // skill's base cooldown.
        if(petlevel == -1)
        {
            petlevel = Level;
        }
        PetLevel lev = GetPetLevel(petlevel);
        return m_PetSkill.m_InitCD - lev.cdBuff;
    }
    
    public string GetSkillDescription()
    {
        return PetManager.SharedPetManager().mPetInf.GetSkillName(m_Config.m_SkillId);
    }
    
    public int GetMaxLevel()
    {
        string[] lvIds = m_Config.levelIds.Split(',');
        return lvIds.Length;
    }
    
    public int GetMaxEvoLevel()
    {
        string[] strEvo = m_Config.m_EvolutionByLevel.Split(',');
        // One more than the entry count; for example, three entries give 4.
        return strEvo.Length + 1;
    }
    
    public PetLevel GetNowPetLevel()
    {
        return GetPetLevel(Level);
    }
    
    public PetLevel GetNextPetLevel()
    {
        return GetPetLevel(Level + 1);
    }
    
    private PetLevel GetPetLevel(int petlevel)
    {
        // Level ids are parsed once, on first use, and level 1 reads the first id.
        if (levelIds == null)
        {
            LoadLevelIds();
        }
        return PetManager.SharedPetManager().GetPetLevls(levelIds[petlevel - 1]);
    }
    
    private void LoadLevelIds()
    {
        string[] lvIds = m_Config.levelIds.Split(',');
        levelIds = new int[lvIds.Length];
        for (int i = 0; i < levelIds.Length; i++)
        {
            // int.Parse throws if any entry is not a whole number.
            levelIds[i] = int.Parse(lvIds[i]);
        }
    }
    
    public int UpgradeCount
    {
        get
        {
            // Kept only in storage under a per-pet key, so it survives restarts without Save.
            return PlayerUtils.GetInt("UIPetUpgradeCount" + m_Config.m_PetId, 0);
        }
        private set
        {
            PlayerUtils.Save("UIPetUpgradeCount" + m_Config.m_PetId, value);
        }
    }
    
    /// <summary>
    /// 获得宠物升级的消耗
    /// </summary>
    /// <returns>The pet upgrade item.</returns>
    public Item GetPetUpgradeItem()
    {
        string itemId = GetNowPetLevel().upgradePriceId;
        return ConfigAnalyse.ChangeStringToItems(itemId)[0];
    }
    
    public void OnBuyUpgradeCount()
    {
        PetLevel petLevel = GetNowPetLevel();
        Item item = GetPetUpgradeItem();
        
        // On failure, the currency is bought instead, and LackCurrencyResult retries the whole
        // purchase on success.
        if (ItemManager.instance.UseItem(item.itemId, item.Count))
        {
            if(item.itemId == (int)ItemID.Diamond){
                ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.每消费一次钻石);
            }            
            AddUpgradeCount();
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.每进行一次升级);
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, item.itemId, item.Count, new CallBack_Void_BII(LackCurrencyResult));
        }
    }
    
    private void AddUpgradeCount()
    {
        // The requirement is read before Level can change. With need 3 and a counter of 2, the
        // counter becomes 3, drops back to 0, and Level rises by one.
        int need = GetNowPetLevel().upgradeCount;
        UpgradeCount++;
        if (UpgradeCount >= need)
        {
            UpgradeCount -= need;
            Level++;
        }
        
        PetUpgradeChangeEvent evt = new PetUpgradeChangeEvent(m_Config.m_PetId);
        GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", evt);
        // Save does not write UpgradeCount or Level, which are persisted through their own
        // property setters.
        Save();
    }
    
    
    /// <summary>
    /// 进化宠物一级
    /// </summary>
    /// <param name="pos">计费点</param>
    public void AddEvoLevel(PayPos pos)
    {
        int price = GetEvoPriceId();
        // The target is the next Level. State changes only in OnUpgradeResult, when the payment
        // succeeds.
        PayTools.UpgradeItem(m_Config.m_PetId, price, Level + 1, pos, OnUpgradeResult);
    }
    
    private void OnUpgradeResult(bool result)
    {
        if (result)
        {
            //启动升级结果(扣钱成功)
            m_EvoLevel++;
            UpgradeCount = 0;
            PetUpgradeChangeEvent evt = new PetUpgradeChangeEvent(m_Config.m_PetId);
            GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", evt);
            Save();
        }
    }
    
    public void Save()
    {
        PlayerUtils.Save("PetAttribute.m_Exp" + m_Config.m_PetId, m_Exp);
        PlayerUtils.Save("PetAttribute.m_Age" + m_Config.m_PetId, m_Age);
        PlayerUtils.Save("PetAttribute.m_IsOnBoat" + m_Config.m_PetId, m_IsOnBoat ? 1 : 0);
        PlayerUtils.Save("PetAttribute.m_EvoLevel" + m_Config.m_PetId, m_EvoLevel);
        PlayerPrefs.Save();
    }
    
    //超级进化(一键升级)
    public void OneKeyUpgradePet(PayPos pos)
    {
        int price = GetOneKeyEvoPrice();
        // The target level comes from m_EvolutionByLevel at the current evolution level.
        int upgradetargetLev = GetEvoTargetLevel(m_EvoLevel);
        PayTools.UpgradeMaxLevel(m_Config.m_PetId, upgradetargetLev, price, OneKeyUpgradeResult);
    }
    
    //超级进化(一键升级)
    private void OneKeyUpgradeResult(bool result)
    {
        if (result)
        {
            m_EvoLevel++;
            UpgradeCount = 0;
            PetUpgradeChangeEvent changeEvent = new PetUpgradeChangeEvent(m_Config.m_PetId);
            GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", changeEvent);
            Save();
        }
    }
    
    /// <summary>
    /// Price lists are indexed by m_EvoLevel - 1, so each needs an entry for every evolution level,
    /// the top one too (the push offer reads its price before its max-level rule).
    /// </summary>
    public int GetEvoPriceId()
    {
        string[] strEvoPrice = m_Config.m_StrEvolutionLevelPrice.Split(',');
        string strPricePayId = strEvoPrice[m_EvoLevel - 1];
        return int.Parse(strPricePayId);
    }
    
    public int GetOneKeyEvoPrice()
    {
        string[] strEvo = m_Config.m_StrEvolutionPrice.Split(',');
        // Indexed by m_EvoLevel - 1, like GetEvoPriceId.
        string strPricePayId = strEvo[m_EvoLevel - 1];
        return int.Parse(strPricePayId);
    }
    
    public int GetEvoTargetLevel(int evoLevel)
    {
        string[] strEvo = m_Config.m_EvolutionByLevel.Split(',');
        // For example, entries 10,20,30 with evoLevel 2 return 20.
        return int.Parse(strEvo[evoLevel - 1]);
    }
    
    public Item GetChargeCostItem()
    {
        return ItemManager.instance.CloneItem(m_Config.buyFragmentId, m_Config.priceInFragement);
    }
    
    private void LackCurrencyResult(bool result, int cid, int num)
    {
        if (result)
        {
            OnBuyUpgradeCount();
        }
    }
}
