public enum ShopTypeId
{
    /// <summary>
    /// As the first member, it is the default value 0.
    /// </summary>
    E_WeaponGift,
}
