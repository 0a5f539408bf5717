using System.Collections.Generic;
using UnityEngine;

public class RolePropertyManager
{
    static RolePropertyManager _instance;
    public static RolePropertyManager instance
    {
        get
        {
            if (_instance == null) _instance = new RolePropertyManager();
            return _instance;
        }
    }

    Dictionary<int, RolePropertyConfig> roleProperties = new Dictionary<int, RolePropertyConfig>();

    // One property table for every role; each role keeps its own levels.
    public void Initialize()
    {
        RolePropertyConfig table = null;
        FileUtil.loadConfig<RolePropertyConfig>("RolePropertyConfig", ref table);
        roleProperties.Clear();
        for (int i = 0; i < RoleManager.instance.GetRoleCount(); i++)
        {
            RolePropertyConfig config = new RolePropertyConfig();
            config.roleId = (int)ItemID.Role_1 + i;
            config.propertyNames = table.propertyNames;
            config.levels = table.levels;
            roleProperties[config.roleId] = config;
        }
    }

    public RolePropertyConfig GetRoleProperty(int roleId)
    {
        if (roleId < (int)ItemID.Role_1) roleId += (int)ItemID.Role_1;
        return roleProperties[roleId];
    }

    public GameObject GetRolePropertyPrefab(Transform parent)
    {
        throw new System.NotImplementedException();
    }

    public void UpgradeProperty(int roleId, int propertyId, PayPos pos)
    {
        throw new System.NotImplementedException();
    }
}
