using UnityEngine;

/// <summary>
/// The properties of one role: levels[propertyId][level] (level 0 is the start), the level reached
/// kept per role and property.
/// </summary>
public class RolePropertyConfig
{
    public int roleId;
    public string[] propertyNames;
    public RolePropertyLevel[][] levels;

    int GetPropertyLevel(int propertyId)
    {
        return PlayerUtils.GetInt("RolePropertyLevel" + roleId + "_" + propertyId, 0);
    }

    // level -1 means the level reached.
    public RolePropertyLevel GetRoleProperty(int propertyId, int level = -1)
    {
        if (level == -1) level = GetPropertyLevel(propertyId);
        RolePropertyLevel[] propertyLevels = levels[propertyId];
        return propertyLevels[Mathf.Min(level, propertyLevels.Length - 1)];
    }

    public float GetPropertyAdd(int propertyId)
    {
        return GetRoleProperty(propertyId).value;
    }

    public string GetPropertyName(int propertyId)
    {
        return propertyNames[propertyId];
    }

    public bool IsMaxLevel(int propertyId)
    {
        return GetPropertyLevel(propertyId) >= levels[propertyId].Length - 1;
    }

    // A level's price buys the next level.
    public void LevelUp(int propertyId)
    {
        PlayerUtils.Save("RolePropertyLevel" + roleId + "_" + propertyId, GetPropertyLevel(propertyId) + 1);
    }

    // How many properties the currency owned now can raise by a level.
    public int GetOnekeyUpgradeCount()
    {
        int count = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            Item price = GetRoleProperty(i).GetPriceItem();
            if (!IsMaxLevel(i) && ItemManager.instance.GetItem(price.itemId).Count >= price.Count) count++;
        }
        return count;
    }

    public void AddFightValueImmediate(int value)
    {
        PlayerUtils.Save("RoleFightValue" + roleId, PlayerUtils.GetInt("RoleFightValue" + roleId, 0) + value);
    }
}
