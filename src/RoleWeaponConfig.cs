/*
 * Stores per-weapon and per-weapon imbue settings that arrive as strings, and ParseData turns them
 * into arrays and item lists that the getters index by level. ParseData must run before any
 * getter, because the arrays stay unset until then. Every getter clamps the level into the array
 * bounds, so a level that is too low or too high reads the first or last entry instead of
 * throwing. Weapon level is read from ItemManager at call time, while imbue level is passed in by
 * the caller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class RoleWeaponConfig
{
    //武器ID
    public int RoleWeaponID;

    //技能名称
    public string RoleWeaponSkillName;

    //技能描述
    public string RoleWeaponSkillDes;

    //技能Icon
    public string RoleWeaponSkillIcon;
    //升级CD
    public string LevelCD;

    //装备解锁获取所花的钱
    public int UnlockPayConfigId;
    //升级价格
    public string UpgradePrice;

    //一键进化花费
    public string OneKeyEvoPrice;

    //各等级的经验
    public string ExpOfLevel;

    //角色ID
    public int RoleID;
    /// <summary>
    /// Filled only by ParseData from the matching string fields above.
    /// </summary>
    private int[] levelCDs;
    private List<Item> upgradePrices;
    private int[] oneKeyEvoPrices;
    private int[] expOfLevels;
    public void ParseData()
    {
        ConfigAnalyse.StrToIntArry(LevelCD, out levelCDs);
        upgradePrices = ConfigAnalyse.ChangeStringToItems(UpgradePrice);
        ConfigAnalyse.StrToIntArry(OneKeyEvoPrice, out oneKeyEvoPrices);
        ConfigAnalyse.StrToIntArry(ExpOfLevel, out expOfLevels);
    }

    public int GetWeaponLevel()
    {
        Item wpn = ItemManager.instance.GetItem(RoleWeaponID);
        return wpn.Level;
    }

    //通过武器等级获取在数组中的下表
    private int getArryIndex(int level, int arrayLength)
    {
        // Maps a 1-based level to a 0-based index with clamping: with 15 entries, level 1 gives 0,
        // level 0 or below gives 0, and level 15 or 20 gives 14.
        int index;
        if (level <= 0)
        {
            index = 0;
        }
        else if (level >= arrayLength)
        {
            index = arrayLength - 1;
        }
        else
        {
            index = level - 1;
        }

        return index;
    }

    //根据权值获取当前武器的cd
    public int GetCurLevelCD()
    {
        int level = GetWeaponLevel();
        return levelCDs[getArryIndex(level, levelCDs.Length)];
    }

    //根据权值获取下一级武器的cd
    public int GetNextLevelCD()
    {
        // Reads level plus one, so at or past the top level it returns the same value as
        // GetCurLevelCD.
        int level = GetWeaponLevel();
        return levelCDs[getArryIndex(level + 1, levelCDs.Length)];
    }

    //根据武器的等级获取所需经验
    public int GetExpOfLevel()
    {
        int level = GetWeaponLevel();
        return expOfLevels[getArryIndex(level, expOfLevels.Length)];
    }



    //获取升级的价格
    public Item GetUpgradePrice(int _targetLevel)
    {
        // Target level 2 maps to the first price, since level 1 needs no upgrade: with 15 prices,
        // target 1 reads index 0, and target 20 is cut to 16 and reads index 14.
        if (_targetLevel < 2)
        {
            _targetLevel = 2;
        }
        else if (_targetLevel - 1 > upgradePrices.Count)
        {
            _targetLevel = upgradePrices.Count + 1;
        }

        return upgradePrices[_targetLevel - 2];
    }

    //获取进化的价格
    public int GetOneKeyEvoPrice()
    {
        int level = GetWeaponLevel();
        // Only the first two entries are read: levels below 6 use the first, levels 6 to 10 use
        // the second, and level 11 or more costs 0.
        if (level < 6)
        {
            return oneKeyEvoPrices[0];
        }

        if (level < 11)
        {
            return oneKeyEvoPrices[1];
        }

        return 0;
    }

    //获取武器主人的名称
    public string GetRoleName()
    {
        Item roleItem = ItemManager.instance.GetItem(RoleID);
        return roleItem.name;
    }
}

[System.Serializable]
public class WeaponBuffConfig
{
    //武器的ID
    public int RoleWeaponID;

    //一键升级所需的道具的ID
    public int OneKeyPriceId;

    //每个等级所需的经验
    public string ExpOfLevel;

    //附魔增加的当前属性值
    public string Damage;

    private int[] expOfLevels;
    private int[] damages;

    public void ParseData()
    {
        ConfigAnalyse.StrToIntArry(ExpOfLevel, out expOfLevels);
        ConfigAnalyse.StrToIntArry(Damage, out damages);
    }

    private int getArryIndexOfLevel(int imbueLevel)
    {
        // Level 2 maps to index 0. With 4 entries, level 6 is clamped to the last index 3, the
        // same as level 5.
        int index = 0;
        //在经验数组中取经验值的位置数量会比等级说明的少1 所以 在这里根据等级 会减1 来取消位置
        if (imbueLevel < 2)
        {
            index = 0;
        }
        else if (imbueLevel - 1 > expOfLevels.Length)
        {
            index = expOfLevels.Length - 1;
        }
        else
        {
            index = imbueLevel - 2;
        }

        return index;
    }

    private int getArryIndexOfDamage(int imbueLevel)
    {
        // Uses the same 1-based clamp as getArryIndex: with 5 entries, level 1 reads 0 and level 5
        // or above reads 4.
        int index;
        if (imbueLevel <= 0)
        {
            index = 0;
        }
        else if (imbueLevel >= damages.Length)
        {
            index = damages.Length - 1;
        }
        else
        {
            index = imbueLevel - 1;
        }

        return index;
    }

    /// <summary>
    /// 通过附魔等级 获取当前等级的经验
    /// </summary>
    /// <param name="imbueLevel"></param>
    public int GetBuffExpOfLevel(int imbueLevel)
    {
        // Adds 1 so imbue level 1 reads index 0, the experience for reaching the next level. With
        // 4 entries, levels 4 and 5 both read index 3.
        return expOfLevels[getArryIndexOfLevel(imbueLevel + 1)];
    }

    /// <summary>
    /// 根据附魔等级 获取增加的当前值
    /// </summary>
    /// <param name="imbueLevel"></param>
    /// <returns></returns>
    public int GetBuffDamage(int imbueLevel)
    {
        return damages[getArryIndexOfDamage(imbueLevel)];
    }
}
