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

    public static void UseProp(PropType type)
    {
        throw new System.NotImplementedException();
    }

    public static void DestroyShield()
    {
        throw new System.NotImplementedException();
    }
}
