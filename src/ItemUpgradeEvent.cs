public class ItemUpgradeEvent : GameEvent
{
    public ItemID itemId;
    public int level;

    public ItemUpgradeEvent(ItemID itemId, int level)
        : base("ItemUpgradeEvent")
    {
        this.itemId = itemId;
        this.level = level;
    }
}
