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

    public bool IsNeedShowMonthGiftUI(int chargeId)
    {
        throw new System.NotImplementedException();
    }

    public void OnClickInfoButton()
    {
        throw new System.NotImplementedException();
    }
}
