/// <summary>
/// Pages a gift push can appear on; DoubleGiftBoxManager uses the number in its server key.
/// </summary>
public enum GiftPushPageId
{
    主界面,
}
