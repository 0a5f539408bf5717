public enum ShopItemID
{
    /// <summary>
    /// The enum value is the item id itself, 1510.
    /// </summary>
    S1510 = 1510,
}
