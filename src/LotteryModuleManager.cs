public class LotteryModuleManager
{
    static LotteryModuleManager _instance;
    public static LotteryModuleManager Instance { get { if (_instance == null) _instance = new LotteryModuleManager(); return _instance; } }

    // The lottery starts when it has prizes (DataController.lotteryItems) and is not already open.
    public bool CanStart()
    {
        if (LotteryModuleUI.instance != null && LotteryModuleUI.instance.gameObject.activeSelf)
            return false;
        return DataController.lotteryItems.Count > 0;
    }

    public void Show()
    {
        UIManager.instance.ShowPanel(LotteryModuleUI.Name);
    }
}
