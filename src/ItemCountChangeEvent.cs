/// <summary>
/// Event for a change in an item's count; a negative nums, such as -3, sets isConsume.
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public ItemID itemId;
    public int nums;
    public bool isConsume;
    public bool needSendLog = true;

    public ItemCountChangeEvent(ItemID itemId, int nums)
        : base("ItemCountChangeEvent")
    {
        this.itemId = itemId;
        this.nums = nums;
        isConsume = nums < 0;
    }
}
