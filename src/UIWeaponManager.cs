using UnityEngine;

// The weapons are the role weapons (items 300 and up, one for each role, RoleWeaponManager); a
// weapon's evolution level is its item level.
public class UIWeaponManager
{
    static UIWeaponManager _instance;
    public static UIWeaponManager instance
    {
        get
        {
            if (_instance == null) _instance = new UIWeaponManager();
            return _instance;
        }
    }

    // A weapon can evolve below level 11.
    public bool CanWeaponUpgrade(int weaponId)
    {
        return RoleWeaponManager.instance.CurWeaponCanEvo(weaponId);
    }

    // The current weapon's damage from its imbue level.
    public string GetCurrentDemage()
    {
        return RoleWeaponManager.instance.GetCurBuffDamage(GetCurWeaponId()).ToString();
    }

    public int GetCurWeaponId()
    {
        return GetWeaponIdByRole(GameDataManager.getCurrentRoleId());
    }

    public int GetEvoLevel(int weaponId)
    {
        return ItemManager.instance.GetItem(weaponId).Level;
    }

    // The quality of evolution level index + 1: levels below 6 are B, below 11 A, then S.
    public string GetQualitySprite(int index)
    {
        return index < 5 ? "pt_bji" : index < 10 ? "pt_aji" : "pt_sji";
    }

    // The weapon art carries no script here, so the driver is put on it.
    public GameObject GetWeaponDriverModel(Transform parent)
    {
        GameObject model = NGUITools.AddChild(parent.gameObject, Resources.Load("UI/WeaponDriver") as GameObject);
        model.AddComponent<WeaponDriver>();
        return model;
    }

    public int GetWeaponIdByRole(int roleId)
    {
        return roleId - 100 + 300;
    }

    public int GetWeaponMaxEvoLevel()
    {
        return 11;
    }

    public int GetWeaponOneKeyEvoPrice(int weaponId, int level)
    {
        return RoleWeaponManager.instance.GetWeaponConfigById(weaponId).GetOneKeyEvoPrice();
    }

    public bool IsCurWeaponMaxEvoLevel()
    {
        return !RoleWeaponManager.instance.CurWeaponCanEvo();
    }

    public void OnBuyOneKeyEvole(int weaponId, PayPos pos)
    {
        RoleWeaponManager.instance.OneKeyUpgradeWeapon(weaponId);
    }
}
