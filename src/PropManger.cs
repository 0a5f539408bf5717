using System.Collections.Generic;

public static class PropManger
{
    public static List<PropItem> items = new List<PropItem>();

    public static void Clear()
    {
        items.Clear();
    }

    public static void AddPropItem(PropItem item)
    {
        items.Add(item);
    }

    public static void Reset()
    {
        foreach (PropItem item in items)
        {
            item.Reset();
        }
    }

    // One of the prop is spent and its CD starts; without one it is bought (and used once bought).
    public static void UseProp(PropType type)
    {
        PropItem item = items.Find(p => p.type == type);
        if (item.isCDing)
        {
            return;
        }
        if (ItemManager.instance.UseItem(item.itemId, 1))
        {
            GameDataManager.addCostItem(item.itemId, 1);
            item.StartCD();
        }
        else
        {
            LTUIInterface.instance.PayBuyProp(type, PayPos.GameRunUI);
        }
    }

    // A broken shield ends its CD, so another can be used at once.
    public static void DestroyShield()
    {
        items.Find(p => p.type == PropType.Shield).Reset();
    }
}
