/*
 * A singleton component loads the weapon and imbue config lists, parses them, and answers weapon
 * queries from them together with per-player saved values. Awake sets instance and runs
 * initialize, so other code can use instance only after this component has woken. Weapon IDs run
 * from 300 to 300 plus RoleWeaponCount minus one, and that offset maps them to model slots and
 * role IDs. Ownership and weapon level come from ItemManager. Imbue level and success counters are
 * stored through PlayerUtils under string keys built from the weapon ID and a level.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleWeaponManager : MonoBehaviour
{
    //武器资源名称的路径
    const string WeaponPath = "Players/RoleWeapon/Weapon_";

    //单利对象
    public static RoleWeaponManager instance;

    //主角武器配置
    List<RoleWeaponConfig> weaponConfig;

    //武器附魔配置
    List<WeaponBuffConfig> buffConfig;

    //武器的Prefab用作界面显示
    public GameObject[] WeaponModels;

    /// <summary>
    /// Fixed at 7, so weapon IDs 300 to 306 and model slots 0 to 6 are the full range that every
    /// loop here uses.
    /// </summary>
    public int RoleWeaponCount
    {
        get { return 7; }
    }

    private void Awake()
    {
        instance = this;
        initialize();
    }

    void initialize()
    {
        // The callback reruns the whole of initialize when the reported name matches, which parses
        // both lists again and reloads the models.
        FileUtil.loadConfig("RoleWeaponConfig", ref weaponConfig, (cfgName) =>
        {
            if (cfgName == "RoleWeaponConfig")
            {
                initialize();
            }
        });
        // Parsing must follow loading, because the config getters index arrays that ParseData
        // fills.
        foreach (RoleWeaponConfig wpnConfig in weaponConfig)
        {
            wpnConfig.ParseData();
        }

        FileUtil.loadConfig("WeaponBuffConfig", ref buffConfig, (cfgName) =>
        {
            if (cfgName == "WeaponBuffConfig")
            {
                initialize();
            }
        });

        foreach (WeaponBuffConfig buff in buffConfig)
        {
            buff.ParseData();
        }

        WeaponModels = new GameObject[RoleWeaponCount];
        for (int i = 0; i < WeaponModels.Length; i++)
        {
            // Resource files are numbered from 1, so slot 0 (weapon 300) loads Weapon_1.
            WeaponModels[i] = Resources.Load(WeaponPath + (i + 1)) as GameObject;
        }
    }

    /// <summary>
    /// 通过武器Id获取武器的配置
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    public RoleWeaponConfig GetWeaponConfigById(int weaponId)
    {
        // A linear scan that returns the first matching row, or null when no row has that ID.
        foreach (RoleWeaponConfig weapon in weaponConfig)
        {
            if (weapon.RoleWeaponID == weaponId)
            {
                return weapon;
            }
        }

        return null;
    }

    /// <summary>
    /// 通过武器Id获取武器附魔的配置
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    WeaponBuffConfig GetBuffConfigById(int weaponId)
    {
        foreach (WeaponBuffConfig buff in buffConfig)
        {
            if (buff.RoleWeaponID == weaponId)
            {
                return buff;
            }
        }

        return null;
    }


    /// <summary>
    /// 通过武器等级获取当前等级进化成功的数量
    /// </summary>
    public int GetUpgradeCountOfLevel(int weaponId, int level)
    {
        // The key must match the one SetUpgradeCountOfLevel writes; weapon 301 at level 3 uses
        // "CountOfLevel_3_pet_301".
        return PlayerUtils.GetInt("CountOfLevel_" + level + "_pet_" + weaponId);
    }




    /// <summary>
    /// 通过武器等级保存当前等级进化成功的数量
    /// </summary>
    public void SetUpgradeCountOfLevel(int weaponId, int level, int count)
    {
        PlayerUtils.Save("CountOfLevel_" + level + "_pet_" + weaponId, count);
    }

    /// <summary>
    /// 判断武器是否已经获得
    /// </summary>
    /// <param name="weaponId"></param>
    /// <returns></returns>
    public bool HasGotWeapon(int weaponId)
    {
        Item weapon = ItemManager.instance.GetItem(weaponId);
        return weapon.Count > 0;
    }

    /// <summary>
    /// 获取当前武器的附魔等级
    /// </summary>
    /// <returns></returns>
    public int GetImbueLevel(int weaponId)
    {
        // Reads 1 when nothing has been saved, so a weapon starts at imbue level 1.
        return PlayerUtils.GetInt("ImbueLevel_" + weaponId, 1);
    }

    /// <summary>
    /// 增加武器附魔等级
    /// </summary>
    public void AddImbueLevel(int weaponId, int num = 1)
    {
        int imbueLevel = PlayerUtils.GetInt("ImbueLevel_" + weaponId, 1);
        // Clamps the result to 1..5: level 4 plus 3 saves 5, and level 1 plus -2 saves 1.
        if (imbueLevel + num < 1)
        {
            imbueLevel = 1;
        }
        else if (imbueLevel + num > 5)
        {
            imbueLevel = 5;
        }
        else
        {
            imbueLevel = imbueLevel + num;
        }

        PlayerUtils.Save("ImbueLevel_" + weaponId, imbueLevel);
    }

    /// <summary>
    /// 获取当前附魔等级带来的增加值
    /// </summary>
    /// <returns></returns>
    public int GetCurBuffDamage(int weaponId)
    {
        WeaponBuffConfig config = GetBuffConfigById(weaponId);
        int imbueLevel = GetImbueLevel(weaponId);
        // Level 1 reads the first damage entry through the 1-based clamp in WeaponBuffConfig.
        return config.GetBuffDamage(imbueLevel);
    }


    /// <summary>
    /// 获取下一个附魔等级带来的增加值
    /// </summary>
    /// <returns></returns>
    public int GetNextBuffDamage(int weaponId)
    {
        WeaponBuffConfig config = GetBuffConfigById(weaponId);
        int imbueLevel = GetImbueLevel(weaponId);
        // At level 5 with 5 damage entries, the index clamps to the last entry, so this returns
        // the same value as GetCurBuffDamage.
        return config.GetBuffDamage(imbueLevel + 1);
    }

    //获取初始的增加的当前属性（提示给用户进化显示用）
    public int GetOriginBuffDamage(int weaponId)
    {
        WeaponBuffConfig config = GetBuffConfigById(weaponId);
        //由于增魔是从零级开始的，本身是没有有效增魔等级，所以这里取一级，代表了从未增魔
        return config.GetBuffDamage(1);
    }

    /// <summary>
    /// 获取武器当前附魔等级需要的经验
    /// </summary>
    public int GetBuffExp(int weaponId)
    {
        WeaponBuffConfig config = GetBuffConfigById(weaponId);
        int imbueLevel = GetImbueLevel(weaponId);
        // Level 1 maps through GetBuffExpOfLevel to experience index 0.
        return config.GetBuffExpOfLevel(imbueLevel);
    }

    /// <summary>
    /// 通过附魔等级和武器的Id 获取增魔成功的数量
    /// </summary>
    public int GetImbueUpCount(int weaponId)
    {
        int imbueLevel = GetImbueLevel(weaponId);
        // The key includes the current imbue level. After AddImbueLevel, this method reads, and
        // SetImbueUpCount writes, a separate counter for the new level.
        return PlayerUtils.GetInt("ImbueUpCount_" + imbueLevel + "_Weapon_" + weaponId);
    }

    /// <summary>
    /// 通过附魔等级和武器的Id 保存增魔成功的数量
    /// </summary>
    public void SetImbueUpCount(int weaponId, int count)
    {
        int imbueLevel = GetImbueLevel(weaponId);
        PlayerUtils.Save("ImbueUpCount_" + imbueLevel + "_Weapon_" + weaponId,
            count);
    }

    public int GetOneKeyImubePrice(int weaponId)
    {
        WeaponBuffConfig config = GetBuffConfigById(weaponId);
        // Returns the row's OneKeyPriceId unchanged.
        return config.OneKeyPriceId;
    }

    //通过武器的Id 来创建武器的模型
    public GameObject GetWeaponModelById(int weaponId)
    {
        int index = 0;
        GameObject go;
        // Clamps the ID into 300..306 before indexing: 250 uses slot 0 and 400 uses slot 6.
        if (weaponId < 300)
        {
            weaponId = 300;
        }

        if (weaponId >= 300 + RoleWeaponCount)
        {
            weaponId = 300 + RoleWeaponCount - 1;
        }

        index = weaponId - 300;
        // Every call creates a new instance, named after the clamped ID, and leaves it to the
        // caller.
        go = Instantiate(WeaponModels[index]) as GameObject;
        go.name = "weapon_" + weaponId;
        return go;
    }

    //判断是否拥有了所有的角色来决定按钮是否开启
    public bool IsAllWeaponGot()
    {
        for (int weaponId = 300; weaponId < 300 + RoleWeaponCount; weaponId++)
        {
            // Returns false at the first weapon whose count is 0.
            if (ItemManager.instance.GetItem(weaponId).Count == 0)
            {
                return false;
            }
        }

        return true;
    }

    //判断当前武器是否可以进化
    public bool CurWeaponCanEvo(int weaponId = -1)
    {
        if (weaponId == -1)
        {
            // -1 means the current role's weapon: role IDs start at 100 and weapon IDs at 300, so
            // role 102 maps to weapon 302.
            int curRole = GameDataManager.getCurrentRoleId();
            weaponId = curRole - 100 + 300;
        }

        // Level 11 is the top of the evolution bands used by GetEvoTargetLevel and
        // GetOneKeyEvoPrice.
        return ItemManager.instance.GetItem(weaponId).Level < 11;
    }


    /// <summary>
    /// 取得没有获得的武器Id
    /// </summary>
    public List<int> GetLockedRoleWeaponId()
    {
        List<int> lockedWeaponIds = new List<int>();
        // Collects the IDs in ascending order.
        for (int weaponId = 300; weaponId < 300 + RoleWeaponCount; weaponId++)
        {
            if (ItemManager.instance.GetItem(weaponId).Count == 0)
            {
                lockedWeaponIds.Add(weaponId);
            }
        }
        return lockedWeaponIds;
    }





    public int GetEvoTargetLevel(int weaponId)
    {
        int weaponLevel = ItemManager.instance.GetItem(weaponId).Level;
        int targetLevel;
        // Uses the same bands as GetOneKeyEvoPrice: below 6 goes to 6, 6 to 10 goes to 11, and 11
        // or more returns 6. OneKeyUpgradeWeapon treats that last result as no upgrade, because 6
        // is not above the current level.
        if (weaponLevel < 6)
        {
            targetLevel = 6;
        }
        else if (weaponLevel < 11)
        {
            targetLevel = 11;
        }
        else
        {
            targetLevel = 6;
        }

        return targetLevel;
    }

    /// <summary>
    /// 完成一键进化的方法，减加等级等
    /// </summary>
    public void OneKeyUpgradeWeapon(int weaponId)
    {
        //通过当前武器等级去判断需要升级到的等级
        RoleWeaponConfig config = GetWeaponConfigById(weaponId);
        int targetWeaponLevel = GetEvoTargetLevel(weaponId);
        // Pays and upgrades only when the target is above the current level, which rules out
        // weapons at level 11 or more.
        if (targetWeaponLevel > ItemManager.instance.GetItem(weaponId).Level)
        {
            PayTools.UpgradeMaxLevel(weaponId, targetWeaponLevel, config.GetOneKeyEvoPrice());
        }
    }

    [ContextMenu("创建武器系统配置文件")]
    public void CreateConfig()
    {
        // An editor menu action that writes one sample row for each of the seven weapon IDs. The
        // values are comma-separated strings in the form ParseData reads.
        List<RoleWeaponConfig> weaponList = new List<RoleWeaponConfig>();
        for (int i = 0; i < this.RoleWeaponCount; ++i)
        {
            RoleWeaponConfig config = new RoleWeaponConfig();
            config.RoleWeaponID = 300 + i;

            config.RoleWeaponSkillName = "第" + i + "把武器的技能";
            config.RoleWeaponSkillDes = "武器技能的描述";
            // Fifteen cooldown entries, so under getArryIndex level n reads entry n minus 1, for
            // levels 1 to 15.
            config.LevelCD = "30,28,26,24,22,20,18,16,14,12,10,8,6,4,2";

            config.UpgradePrice = "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15";
            config.OneKeyEvoPrice = "10,12,15";
            config.ExpOfLevel = "1,2,3,4,5,2,1,3,4,5,3,1,2,4";
            weaponList.Add(config);
        }

        FileUtil.writeConfigToFile("RoleWeaponConfig", weaponList);
    }

    [ContextMenu("创建武器附魔配置文件")]
    public void CreateBuffConfig()
    {
        // Writes one imbue row for each weapon ID from 300 to 306.
        List<WeaponBuffConfig> weaponBuffList = new List<WeaponBuffConfig>();
        for (int i = 0; i < this.RoleWeaponCount; ++i)
        {
            WeaponBuffConfig config = new WeaponBuffConfig();
            config.RoleWeaponID = 300 + i;
            config.OneKeyPriceId = 3;
            // Four experience entries cover the steps between imbue levels 1 and 5, and five
            // damage entries cover levels 1 to 5, matching the cap in AddImbueLevel.
            config.ExpOfLevel = "1,2,3,4";
            config.Damage = "200,240,260,280,300";
            weaponBuffList.Add(config);
        }

        FileUtil.writeConfigToFile("WeaponBuffConfig", weaponBuffList);
    }
}
