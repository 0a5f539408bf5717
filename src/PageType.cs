/// <summary>
/// Page ids counted from 1: EquipUpdate is 1 through ShowChargePage at 13.
/// </summary>
public enum PageType
{
    EquipUpdate = 1,
    RoleUpdate,
    weaponUpdate,
    FightGif,
    ShownVipPage,
    BuyFam,
    EquipGift,
    PushX,
    LittleGift,
    ChestGift,
    GotoResurrect2,
    DebirsNoMoney,
    ShowChargePage,
}
