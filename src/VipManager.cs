using UnityEngine;

public class VipManager
{
    static VipManager _instance;
    public static VipManager instance
    {
        get
        {
            if (_instance == null) _instance = new VipManager();
            return _instance;
        }
    }

    // upgradePrices[i] is the price id of reaching VIP level i + 1; its length is the top level.
    int[] upgradePrices;
    VipImp mVipInf;

    public void Initialize()
    {
        FileUtil.loadConfig<int[]>("VipConfig", ref upgradePrices);
    }

    public void SetVipInf(VipImp inf)
    {
        mVipInf = inf;
    }

    public int getVipLevel()
    {
        return ItemManager.instance.GetItem(ItemID.VIP).Level;
    }

    public bool hasNextLevel()
    {
        return getVipLevel() < upgradePrices.Length;
    }

    public int GetVipUpgradePrice()
    {
        return upgradePrices[Mathf.Min(getVipLevel(), upgradePrices.Length - 1)];
    }

    public void levelUp()
    {
        ItemManager.instance.UpgradeItem((int)ItemID.VIP, 1);
    }

    public void VipLevelUpToLevel(int level)
    {
        if (getVipLevel() < level)
        {
            ItemManager.instance.UpgradeItemTo((int)ItemID.VIP, level);
        }
    }

    // Buys the next VIP level at its price.
    public void OnUpgradeVip()
    {
        PayTools.UpgradeMaxLevel((int)ItemID.VIP, getVipLevel() + 1, GetVipUpgradePrice());
    }

    // Role models are art outside these scripts: the VIP select animation is only logged.
    public void PlayUISelect(GameObject model)
    {
        Debug.Log("VipManager.PlayUISelect " + model.name + " VIP" + getVipLevel());
    }
}
