/// <summary>
/// Reasons for opening the upgrade UI; only Normal is declared.
/// </summary>
public enum EnterUpgradeUIReason
{
    Normal,
}
