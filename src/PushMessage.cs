public class PushMessage
{
    public PushBuyType pushType;
    public int itemIdOrDegree;
    public int priceId;
    public string positionDes;
}
