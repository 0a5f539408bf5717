/// <summary>
/// Month-gift table arrays indexed by tier; MonthGiftMgr loads it and searches
/// m_MonthGiftChargeIds.
/// </summary>
public class MonthGiftDescribe
{
    public string[] m_MonthGiftName;
    public int[] m_MonthGiftPrice;
    public string[] m_MonthGiftInfoButton;
    public int[] m_MonthGiftChargeIds;
}
