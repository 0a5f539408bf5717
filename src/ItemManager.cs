/*
 * Loads the item table once, when the single instance is first created, and indexes the entries by
 * id. Count and Level are read through PlayerUtils, with the table's own values as defaults.
 * AddItem and UpgradeItemTo change the shared Item object, save the new value and dispatch a
 * change event; UseItem and UpgradeItem build on them. GetItem returns the shared objects, while
 * CloneItem hands out copies.
 */
using System.Collections.Generic;

// The item table is Resources/ItemConfig.json; counts and levels are saved through PlayerUtils.
public class ItemManager
{
    static ItemManager _instance;
    public static ItemManager instance { get { if (_instance == null) _instance = new ItemManager(); return _instance; } }

    List<Item> itemList = new List<Item>();
    Dictionary<int, Item> items = new Dictionary<int, Item>();

    ItemManager()
    {
        FileUtil.loadConfig("ItemConfig", ref itemList);
        foreach (Item item in itemList)
        {
            // The keys are ItemCount or ItemLevel followed by the id, the same keys that AddItem
            // and UpgradeItemTo save under.
            item.Count = PlayerUtils.GetInt("ItemCount" + item.itemId, item.Count);
            item.Level = PlayerUtils.GetInt("ItemLevel" + item.itemId, item.Level);
            items[item.itemId] = item;
        }
    }

    public Item GetItem(int itemId)
    {
        Item item;
        // An id that is not in the table leaves item null.
        items.TryGetValue(itemId, out item);
        return item;
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    public Item GetItem(string itemId)
    {
        return GetItem(int.Parse(itemId));
    }

    public void AddItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        item.Count += count;
        PlayerUtils.Save("ItemCount" + itemId, item.Count);
        // The event carries the change, not the new total; a negative change from UseItem marks it
        // as a consume.
        GameEventDispatcher.dispatcherEvent("ItemCountChangeEvent", new ItemCountChangeEvent((ItemID)itemId, count));
    }

    public void AddItem(ItemID itemId, int count)
    {
        AddItem((int)itemId, count);
    }

    // False, and nothing spent, when there are fewer than count.
    public bool UseItem(int itemId, int count)
    {
        if (GetItem(itemId).Count < count)
            return false;
        AddItem(itemId, -count);
        return true;
    }

    public bool UseItem(ItemID itemId, int count)
    {
        return UseItem((int)itemId, count);
    }

    public void UpgradeItem(int itemId, int levels)
    {
        // Example: an item at level 2 upgraded by 3 levels goes to level 5 through UpgradeItemTo.
        UpgradeItemTo(itemId, GetItem(itemId).Level + levels);
    }

    public void UpgradeItemTo(int itemId, int level)
    {
        Item item = GetItem(itemId);
        item.Level = level;
        PlayerUtils.Save("ItemLevel" + itemId, level);
        GameEventDispatcher.dispatcherEvent("ItemUpgradeEvent", new ItemUpgradeEvent((ItemID)itemId, level));
    }

    // A copy of the item holding count; an id the table lacks gives a bare item of that id.
    public Item CloneItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        Item clone = item != null ? item.Clone() : new Item();
        clone.itemId = itemId;
        clone.Count = count;
        return clone;
    }

    public List<Item> getItemsByTag(string tag)
    {
        return itemList.FindAll(item => item.tag == tag);
    }

    // Owned items as a JSON array of "itemId_count" strings, the form of LogSender's cost list.
    public string GetItemDataString()
    {
        List<string> owned = new List<string>();
        foreach (Item item in itemList)
        {
            // Only items with a count above zero are listed. For example, ids 1100 and 1101 with
            // counts 2 and 0 give ["1100_2"], and no owned items give [].
            if (item.Count > 0)
                owned.Add("\"" + item.itemId + "_" + item.Count + "\"");
        }
        return "[" + string.Join(",", owned) + "]";
    }
}
