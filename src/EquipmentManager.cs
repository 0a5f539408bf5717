/*
 * Looks up equipment configs and combines them with item counts and levels from ItemManager.
 * Initialize loads the list from the EquipConfig resource, and it must run before any lookup
 * because the list starts empty. A role id maps to its equipment through RoleManager.GetRoleItemId
 * and the config's roleId. The current role's equipment then gives its CD at its item level, and
 * whether that level has reached EquipMaxLeve, which is 5.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentManager
{
    static EquipmentManager _instance;
    public static EquipmentManager instance
    {
        get
        {
            if (_instance == null) _instance = new EquipmentManager();
            return _instance;
        }
    }

    List<EquipConfig> configs = new List<EquipConfig>();

    public int EquipCount
    {
        get { return configs.Count; }
    }

    public int EquipMaxLeve
    {
        get { return 5; }
    }

    public void Initialize()
    {
        FileUtil.loadConfig<List<EquipConfig>>("EquipConfig", ref configs);
    }

    public EquipConfig GetEquipConfig(int equipId)
    {
        return configs.Find(c => c.id == equipId);
    }

    public int GetEquipidByRole(int roleId)
    {
        roleId = RoleManager.instance.GetRoleItemId(roleId);
        // Find returns the first config whose roleId equals the role's item id.
        return configs.Find(c => c.roleId == roleId).id;
    }

    public string GetEquipSpriteByRole(int roleId)
    {
        return ItemManager.instance.GetItem(GetEquipidByRole(roleId)).spriteName;
    }

    public float GetCurEquipCD()
    {
        int equipId = GetEquipidByRole(GameDataManager.getCurrentRoleId());
        // Example: an item at level 3 reads levelCD[2]; GetCD clamps any level outside 1..Length.
        return GetEquipConfig(equipId).GetCD(ItemManager.instance.GetItem(equipId).Level);
    }

    public GameObject GetEquipModel(int equipId, Transform parent)
    {
        return NGUITools.AddChild(parent.gameObject, Resources.Load(GetEquipConfig(equipId).model) as GameObject);
    }

    public bool IsCruEquipMaxLevel()
    {
        int equipId = GetEquipidByRole(GameDataManager.getCurrentRoleId());
        return ItemManager.instance.GetItem(equipId).Level >= EquipMaxLeve;
    }

    public bool IsGetAllEquip()
    {
        foreach (EquipConfig config in configs)
        {
            // An equipment counts as owned once its item count is above zero; an empty config list
            // gives true.
            if (ItemManager.instance.GetItem(config.id).Count <= 0) return false;
        }
        return true;
    }

    // The equipment gift is item 1501 (装备大礼包).
    public bool IsEquipGiftHasBuy()
    {
        return ItemManager.instance.GetItem(1501).Count > 0;
    }
}
