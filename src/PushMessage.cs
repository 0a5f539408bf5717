/// <summary>
/// One push offer, in the form PushCardUI.RefreshCard receives it: push type, itemIdOrDegree, price
/// id and position text.
/// </summary>
public class PushMessage
{
    public PushType pushType;
    public int itemIdOrDegree;
    public int priceId;
    public string positionDes;
}
