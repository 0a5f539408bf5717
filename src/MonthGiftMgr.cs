public class MonthGiftMgr
{
    static MonthGiftMgr _instance;
    public static MonthGiftMgr instance
    {
        get
        {
            if (_instance == null) _instance = new MonthGiftMgr();
            return _instance;
        }
    }

    public MonthGiftDescribe cur_GiftDesc;

    public void Initialize()
    {
        FileUtil.loadConfig<MonthGiftDescribe>("MonthGiftDescribe", ref cur_GiftDesc);
    }

    // A charge sold as the month gift (listed in m_MonthGiftChargeIds) shows the month gift's offer.
    public bool IsNeedShowMonthGiftUI(int chargeId)
    {
        return System.Array.IndexOf(cur_GiftDesc.m_MonthGiftChargeIds, chargeId) >= 0;
    }

    public void OnClickInfoButton()
    {
        UIManager.instance.ShowPanel("MonthGiftPanel");
    }
}
