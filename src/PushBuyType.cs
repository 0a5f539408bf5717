/// <summary>
/// Same values as PushType.
/// </summary>
public enum PushBuyType
{
    buyRole = 1,
    upgradeRole = 2,
    buyEquipment = 3,
    upgradeEquipment = 4,
    upgradeWeapon = 5,
    buyPet = 6,
    upgradePet = 7,
    buyRoleWeapon = 8,
    upgradeRoleWeapon = 9,
    levelDgeree = 101,
    vipUpgrade = 102,
    roleProperty = 201,
}
