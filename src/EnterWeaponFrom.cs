/// <summary>
/// Where the weapon screen is entered from: normally or during a game.
/// </summary>
public enum EnterWeaponFrom
{
    Normal,
    Game,
}
