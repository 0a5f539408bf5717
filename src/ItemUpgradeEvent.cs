/// <summary>
/// Game event named "ItemUpgradeEvent" that carries the upgraded item's id.
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public ItemID itemId;

    public ItemUpgradeEvent(ItemID itemId, int level)
        : base("ItemUpgradeEvent")
    {
        this.itemId = itemId;
    }
}
