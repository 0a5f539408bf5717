/// <summary>
/// Index into the MonthGiftDescribe arrays of the month-gift tier in use.
/// </summary>
public static class MonthGiftManager
{
    public const int MonthGiftPriceUse = 0;
}
