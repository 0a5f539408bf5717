/// <summary>
/// Distribution channels a build can be set to; GameDataManager parses its channel setting into one
/// of these.
/// </summary>
public enum GameChannel
{
    Default,
    TDOActive,
    Goapk,
    幸福游戏Roundnet,
    AZ_CH,
    CLOUD,
    TOUTIAO,
    Joyment_product,
    _360,
    ANZHI,
    Nubia,
    USOK,
    喜玩游戏,
    华为,
    AppStore,
}
