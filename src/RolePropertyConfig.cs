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

    public int GetOnekeyUpgradeCount()
    {
        throw new System.NotImplementedException();
    }

    public void AddFightValueImmediate(int value)
    {
        throw new System.NotImplementedException();
    }
}
