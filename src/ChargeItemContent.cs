/// <summary>
/// Holds one item id together with a count of that item.
/// </summary>
public class ChargeItemContent
{
    public int itemId;
    public int count;
}
