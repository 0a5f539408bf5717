// COIN is any in-game currency (coins or diamonds, PayPrice.itemId says which); the other names are
// real money.
public enum PayType
{
    COIN,
    RMB,
    Money = RMB,
    CallPlatform = RMB,
}
