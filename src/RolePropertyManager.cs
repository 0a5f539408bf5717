/*
 * Builds one RolePropertyConfig per role from a single shared table and raises properties by
 * spending items. Initialize must run after RoleManager.Initialize, because the role count decides
 * how many configs exist. Configs are keyed by role item id, from Role_1 onward. An upgrade spends
 * the level's price, or asks PaymentManager to buy the shortfall and then tries again.
 */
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
            // The keys assume roles have consecutive item ids: with 3 roles they are Role_1,
            // Role_1 + 1 and Role_1 + 2.
            config.roleId = (int)ItemID.Role_1 + i;
            // These arrays are shared by reference rather than copied, so the roles differ only
            // through the PlayerPrefs level keys built from roleId.
            config.propertyNames = table.propertyNames;
            config.levels = table.levels;
            roleProperties[config.roleId] = config;
        }
    }

    public RolePropertyConfig GetRoleProperty(int roleId)
    {
        roleId = RoleManager.instance.GetRoleItemId(roleId);
        // Either an offset or an item id works here; an id with no config throws
        // KeyNotFoundException.
        return roleProperties[roleId];
    }

    // The row art carries no script here, so the row's script is put on it.
    public GameObject GetRolePropertyPrefab(Transform parent)
    {
        GameObject row = NGUITools.AddChild(parent.gameObject, Resources.Load("UI/RoleProperty/RolePropertyPrefab") as GameObject);
        row.AddComponent<RolePropertyPrefab>();
        return row;
    }

    // Spends the level's price (buying the shortfall first, then trying again) and raises the property.
    public void UpgradeProperty(int roleId, int propertyId, PayPos pos)
    {
        RolePropertyConfig config = GetRoleProperty(roleId);
        // The max-level check comes first, so a maxed property neither spends anything nor opens a
        // purchase.
        if (config.IsMaxLevel(propertyId))
        {
            UIManager.instance.showAlertTip("已满级");
            return;
        }
        Item price = config.GetRoleProperty(propertyId).GetPriceItem();
        if (ItemManager.instance.UseItem(price.itemId, price.Count))
        {
            config.LevelUp(propertyId);
            // The event is dispatched after LevelUp, so listeners see the raised level.
            GameEventDispatcher.dispatcherEvent("RolePropertyUpgradeEvent", new UI_RolePropertyUpgradeEvent(propertyId));
        }
        else
        {
            // Example: with a price of 100 coins and 60 owned, it asks to buy 40. Once they are
            // bought the method runs again, and this time UseItem can succeed.
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.Count - ItemManager.instance.GetItem(price.itemId).Count, (bought, priceId, count) =>
            {
                // When bought is false, nothing is spent and nothing else happens.
                if (bought) UpgradeProperty(roleId, propertyId, pos);
            });
        }
    }
}
