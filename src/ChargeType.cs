/// <summary>
/// Kinds of charge; only the weapon upgrade kind is declared.
/// </summary>
public enum ChargeType
{
    E_WeaponUp,
}
