public enum PushType {
	none = 0,
	buyRole = 1,
	upgradeRole = 2,
	buyEquipment = 3,
	upgradeEquipment = 4,
	upgradeWeapon = 5,
	buyPet = 6,
	upgradePet = 7,
	levelDgeree =101,
	vipUpgrade = 102,
	roleProperty=201,
	/// <summary>
	/// Explicit values make the numbering independent of declaration order; these continue after 7.
	/// </summary>
	buyRoleWeapon=8,
	upgradeRoleWeapon=9
}
