using System.Collections.Generic;

// The running game's data by G_DataType, kept in memory. A data type may hold several values by
// index (G_DATA_PICKUPTYPE: one counter per pickup type); a value never set reads 0 (or ""), or the
// default the caller gives.
public static class GameDataManager
{
    static Dictionary<string, int> values = new Dictionary<string, int>();
    static Dictionary<int, Item> costItems = new Dictionary<int, Item>();
    public static bool CurrentGaming;
    public static bool HasEnterLevelMode;

    public static void Initialize()
    {
        values.Clear();
        costItems.Clear();
    }

    static string key(G_DataType type, int index)
    {
        return (int)type + "_" + index;
    }

    // G_DATA_PICKUPTYPE is read by pickup type (LTUIInterface's electric parts); for the other types
    // the int is the default.
    public static int getVali(G_DataType type, int defaultValue = 0)
    {
        int value;
        if (type == G_DataType.G_DATA_PICKUPTYPE)
        {
            values.TryGetValue(key(type, defaultValue), out value);
            return value;
        }
        return values.TryGetValue(key(type, 0), out value) ? value : defaultValue;
    }

    // The flag (false at every call) asks for the in-memory value, the only kind kept here.
    public static int getVali(G_DataType type, bool save)
    {
        return getVali(type);
    }

    public static int getVali(PickUpType type)
    {
        return getVali(G_DataType.G_DATA_PICKUPTYPE, (int)type);
    }

    public static float getValf(G_DataType type, bool save)
    {
        return getVali(type);
    }

    public static string getValstr(G_DataType type, bool save)
    {
        int value;
        return values.TryGetValue(key(type, 0), out value) ? value.ToString() : "";
    }

    public static void setVal(G_DataType type, int value)
    {
        values[key(type, 0)] = value;
    }

    public static void addVal(G_DataType type, int value)
    {
        setVal(type, getVali(type) + value);
    }

    public static void addCostItem(ItemID itemId, int count)
    {
        Item item;
        if (!costItems.TryGetValue((int)itemId, out item))
        {
            item = ItemManager.instance.CloneItem((int)itemId, 0);
            costItems[(int)itemId] = item;
        }
        item.Count += count;
    }

    public static Dictionary<int, Item> getCostItems()
    {
        return costItems;
    }

    // The build's channel, a setting in Resources/GameChannel; Default when absent.
    public static GameChannel getCurrentChannel()
    {
        UnityEngine.TextAsset channel = UnityEngine.Resources.Load("GameChannel") as UnityEngine.TextAsset;
        return channel == null ? GameChannel.Default : (GameChannel)System.Enum.Parse(typeof(GameChannel), channel.text.Trim());
    }

    public static int getCurrentRoleId()
    {
        return getVali(G_DataType.ROLE);
    }

    public static int getCurrentRoleIndex()
    {
        return getCurrentRoleId() - (int)ItemID.Role_1;
    }

    public static int getCurrentPetId()
    {
        return getVali(G_DataType.ROLE_PET_ITEM_ID);
    }

    public static int getCurrentRiderId()
    {
        return getVali(G_DataType.RIDER);
    }

    public static int getCurrentSnowboardId()
    {
        return getVali(G_DataType.SNOWBOARD);
    }
}
