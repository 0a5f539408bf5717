// A prop type is the item id of the prop (LTUIInterface.PayBuyProp adds (int)type as an item).
public enum PropType
{
    Magnet = (int)ItemID.Magnet,
    Shield = (int)ItemID.Shield,
    StartRideShark = (int)ItemID.StartRide,
}
