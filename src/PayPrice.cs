/// <summary>
/// Price built by PayTools.GetPrice: pay kind, currency item, amount and top-up amount.
/// </summary>
public class PayPrice
{
    public PayType payType;
    public int itemId;
    public int payNum;
    public int lessBuyNum;
}
