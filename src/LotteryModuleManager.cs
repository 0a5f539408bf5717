public class LotteryModuleManager
{
    static LotteryModuleManager _instance;
    public static LotteryModuleManager Instance { get { if (_instance == null) _instance = new LotteryModuleManager(); return _instance; } }

    public bool CanStart()
    {
        throw new System.NotImplementedException();
    }

    public void Show()
    {
        UIManager.instance.ShowPanel(LotteryModuleUI.Name);
    }
}
