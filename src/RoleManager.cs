/*
 * Loads the role table and answers questions about roles through a lazily created instance. A role
 * id can arrive as an offset or as an item id; GetRoleItemId folds both into an item id, so each
 * lookup by role id accepts either form. Role levels and ownership come from ItemManager items.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleManager
{
    static RoleManager _instance;
    public static RoleManager instance
    {
        get
        {
            if (_instance == null) _instance = new RoleManager();
            return _instance;
        }
    }

    List<RoleAttr> roles = new List<RoleAttr>();

    public void Initialize()
    {
        // This must run before the other methods, and RolePropertyManager.Initialize takes its
        // role count from the table loaded here.
        FileUtil.loadConfig<List<RoleAttr>>("RoleConfig", ref roles);
    }

    // Role ids below Role_1 are offsets from Role_1, as in LTUIInterface.
    public int GetRoleItemId(int roleId)
    {
        // For example, 2 becomes Role_1 + 2, while Role_1 or any higher id passes through
        // unchanged.
        return roleId < (int)ItemID.Role_1 ? roleId + (int)ItemID.Role_1 : roleId;
    }

    public int GetRoleCount()
    {
        return roles.Count;
    }

    public int GetRoleMaxLevel()
    {
        return 5;
    }

    public int GetRoleLevel(int roleId)
    {
        return ItemManager.instance.GetItem(GetRoleItemId(roleId)).Level;
    }

    public RoleAttr getRoleAttr(int roleId)
    {
        roleId = GetRoleItemId(roleId);
        // Find returns null when no row has the id.
        return roles.Find(r => r.id == roleId);
    }

    public GameObject getRoleModel(int roleId)
    {
        // Each call instantiates a new copy from the row's Resources path.
        return Object.Instantiate(Resources.Load(getRoleAttr(roleId).model)) as GameObject;
    }

    public bool IsAllRoleUnlock()
    {
        foreach (RoleAttr role in roles)
        {
            // An empty table counts as all roles unlocked.
            if (ItemManager.instance.GetItem(role.id).Count <= 0) return false;
        }
        return true;
    }
}
