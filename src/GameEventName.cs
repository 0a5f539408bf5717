/// <summary>
/// Names of game events, such as coin collection and item count or upgrade changes.
/// </summary>
public enum GameEventName
{
    G_CollectionCoinEvent,
    ItemCountChangeEvent,
    ItemUpgradeEvent,
    PickUpPetEvent,
    KillMonsterEvent,
    PickUpWeaponEvent,
}
