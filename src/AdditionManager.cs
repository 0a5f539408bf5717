using UnityEngine;

// Round bonuses as fractions (0.25 is 25 % more), from Resources/AdditionConfig.json: coins get the
// current role's coin property and the on-board pet's coin buff, score gets the role level's share;
// at the game end the VIP level's share is added to each.
public class AdditionManager
{
    static AdditionManager _instance;
    public static AdditionManager instance { get { if (_instance == null) _instance = new AdditionManager(); return _instance; } }

    public class AdditionConfig
    {
        public float[] roleLevelScoreAdd;
        public float[] vipCoinAdd;
        public float[] vipScoreAdd;
    }

    AdditionConfig config;

    AdditionManager()
    {
        FileUtil.loadConfig("AdditionConfig", ref config);
    }

    static float ByLevel(float[] adds, int level)
    {
        return adds[Mathf.Clamp(level, 0, adds.Length - 1)];
    }

    public float GetCoinPercentAddition()
    {
        int roleId = GameDataManager.getCurrentRoleId();
        float add = RolePropertyManager.instance.GetRoleProperty(roleId).GetPropertyAdd((int)RolePropertyType.CoinAdd);
        PetManager pets = PetManager.SharedPetManager();
        if (pets.m_OnBoatPetId != -1)
        {
            PetAttribute pet = pets.GetPetAttribute(pets.m_OnBoatPetId);
            add += pet.GetBuffBonus(pet.m_EvoLevel);
        }
        return add;
    }

    public void AddVipCoinAddition(ref float add, bool isGameEnd)
    {
        if (isGameEnd) add += ByLevel(config.vipCoinAdd, VipManager.instance.getVipLevel());
    }

    public float GetScorePercentAddition()
    {
        return ByLevel(config.roleLevelScoreAdd, RoleManager.instance.GetRoleLevel(GameDataManager.getCurrentRoleId()) - 1);
    }

    public void AddVipScoreAddition(ref float add, bool isGameEnd)
    {
        if (isGameEnd) add += ByLevel(config.vipScoreAdd, VipManager.instance.getVipLevel());
    }
}
