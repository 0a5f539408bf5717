// A lottery prize: count of the item, drawn with its weight.
public class LotteryItem
{
    public int itemId;
    public int count;
    public int weight;
}
