/// <summary>
/// Where a payment started, with None at 0 and counting upward.
/// </summary>
public enum PayPos
{
    None,
    ModelLevelInfor,
    GotoResurrect,
    LackCoin,
    WatchChestGiftBuy,
    E_WeaponGift,
    GameRunUI,
}
