/// <summary>
/// One item's table entry with its owned Count and Level; Clone copies every field.
/// </summary>
public class Item
{
    public int itemId;
    public string name;
    public string spriteName;
    public string tag;
    public int price;
    public int Count;
    public int Level;

    public Item Clone()
    {
        return (Item)MemberwiseClone();
    }
}
