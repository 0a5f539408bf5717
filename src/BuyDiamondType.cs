/// <summary>
/// Kinds of diamond offer, passed as an argument to BuyDiamondUI.Show.
/// </summary>
public enum BuyDiamondType
{
    Type_2_d20,
    Type_d20_magnet4,
    Type_d20_shield4,
    Type_d20_shark2,
}
