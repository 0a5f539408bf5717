using UnityEngine;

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

    public bool CanWeaponUpgrade(int weaponId)
    {
        throw new System.NotImplementedException();
    }

    public string GetCurrentDemage()
    {
        throw new System.NotImplementedException();
    }

    public int GetCurWeaponId()
    {
        throw new System.NotImplementedException();
    }

    public int GetEvoLevel(int weaponId)
    {
        throw new System.NotImplementedException();
    }

    public string GetQualitySprite(int level)
    {
        throw new System.NotImplementedException();
    }

    public GameObject GetWeaponDriverModel(Transform parent)
    {
        throw new System.NotImplementedException();
    }

    public int GetWeaponIdByRole(int roleId)
    {
        throw new System.NotImplementedException();
    }

    public int GetWeaponMaxEvoLevel()
    {
        throw new System.NotImplementedException();
    }

    public int GetWeaponOneKeyEvoPrice(int weaponId, int level)
    {
        throw new System.NotImplementedException();
    }

    public bool IsCurWeaponMaxEvoLevel()
    {
        throw new System.NotImplementedException();
    }

    public void OnBuyOneKeyEvole(int weaponId, PayPos pos)
    {
        throw new System.NotImplementedException();
    }
}
