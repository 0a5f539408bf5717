using System.Collections.Generic;

// Config strings: items are "id_count" entries joined by commas ("1_10,2_100"; a bare "id" is one
// of that item), int arrays are numbers joined by commas ("30,28,26").
public static class ConfigAnalyse
{
    public static List<Item> ChangeStringToItems(string str)
    {
        List<Item> items = new List<Item>();
        foreach (string entry in str.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = entry.Split('_');
            items.Add(ItemManager.instance.CloneItem(int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 1));
        }
        return items;
    }

    public static void StrToIntArry(string str, out int[] values)
    {
        string[] parts = str.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
            values[i] = int.Parse(parts[i]);
    }
}
