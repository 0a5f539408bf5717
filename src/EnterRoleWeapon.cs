/// <summary>
/// Entry points for the role weapon screen; only the game run panel is declared.
/// </summary>
public enum EnterRoleWeapon
{
    GameRunPanel,
}
